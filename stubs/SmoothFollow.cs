// Stand-in for SmoothFollow, the camera script of Unity's Standard Assets: each frame the camera
// moves to its target, `distance` behind it and `height` above it.
using System;
[Serializable]
public class SmoothFollow : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform target;
	public float distance = 10;
	public float height = 5;
	public virtual void Update()
	{
		if(this.target != null)
		{
			this.transform.position = new UnityEngine.Vector3(this.target.position.x,this.target.position.y + this.height,this.target.position.z - this.distance);
		}
	}
}
