/*
 * Spawns the cars prefabs in rotation at this object's position and rotation, starting after one
 * second and then every time seconds, with index wrapping to 0 after the last entry.
 */
using System;
[Serializable]
public class MainMenuSpawn : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject[] cars;
	public UnityEngine.GameObject[] Bikes;
	public float time = 1;
	public int index;
	public virtual void Start()
	{
		this.InvokeRepeating("sapwn_obj",1,this.time);
	}

	public virtual void Update()
	{
	}

	public virtual void sapwn_obj()
	{
		if(this.index < this.cars.Length - 1)
		{
			this.index++;
		}
		else
		{
			this.index = 0;
		}
		UnityEngine.Object.Instantiate(this.cars[this.index],this.gameObject.transform.position,this.gameObject.transform.rotation);
	}
}
