/*
 * Slides this spawner back and forth along x between min_point and max_point, and on a repeating
 * timer instantiates the next prefab from cars at the spawner's current position. Update flips
 * increase once a bound is passed. sapwn_obj cycles index through cars and appends a running count
 * to each spawned object's name.
 */
using System;
[Serializable]
public class EnemySpawn : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject[] cars;
	public UnityEngine.GameObject[] enemyBikes;
	public float distance;
	public UnityEngine.GameObject player;
	public float time = 1;
	private bool start;
	public float min_point;
	public float max_point;
	public bool increase;
	public float speed;
	public int count_;
	public float ab_timer;
	private int index;
	private int index2;
	public virtual void Start()
	{
		// The first spawn comes after 4 seconds, then one every time seconds. The repeat rate is
		// read here, so changing time later has no effect.
		InvokeRepeating("sapwn_obj",4,time);
		StartCoroutine(playerselect());
	}

	public virtual System.Collections.IEnumerator playerselect()
	{
		yield return new UnityEngine.WaitForSeconds(0.4f);
		yield return new UnityEngine.WaitForSeconds(1);
		this.start = true;
	}

	public virtual void Update()
	{
		if(this.increase)
		{
			if(this.gameObject.transform.position.x < this.max_point)
			{
				float new_x;
				// The integer overload of Random.Range excludes its maximum, so the speed is a
				// whole number from 2 to 9 units per second, picked again each frame.
				new_x = this.gameObject.transform.position.x + UnityEngine.Time.deltaTime * UnityEngine.Random.Range(2,10);
				UnityEngine.Vector3 pos;
				pos = this.gameObject.transform.position;
				pos.x = new_x;
				this.gameObject.transform.position = pos;
			}
			else
			{
				this.increase = false;
			}
		}
		else
		{
			if(this.gameObject.transform.position.x > this.min_point)
			{
				float new_x;
				new_x = this.gameObject.transform.position.x - UnityEngine.Time.deltaTime * UnityEngine.Random.Range(2,10);
				UnityEngine.Vector3 pos;
				pos = this.gameObject.transform.position;
				pos.x = new_x;
				this.gameObject.transform.position = pos;
			}
			else
			{
				this.increase = true;
			}
			if(this.ab_timer > 0)
			{
				this.ab_timer -= UnityEngine.Time.deltaTime;
			}
			else
			{
				this.ab_timer = 10;
			}
		}
	}

	public virtual void sapwn_obj()
	{
		// The index advances before spawning. With two or more cars, the first one spawned is
		// cars[1]; with exactly one car, index stays at 0.
		if(this.index < this.cars.Length - 1)
		{
			this.index++;
		}
		else
		{
			this.index = 0;
		}
		UnityEngine.GameObject go;
		go = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.cars[this.index],this.gameObject.transform.position,UnityEngine.Quaternion.identity);
		go.name += this.count_;
		this.count_++;
	}
}
