/*
 * Turns wheelTransform about its local z axis to match the collider. rpm/60*-360 is degrees per
 * second, so 60 rpm gives -360 degrees each second.
 */
using System;
[Serializable]
public class wheelspin : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform wheelTransform;
	public UnityEngine.WheelCollider wheelCollider;
	public virtual void Start()
	{
		this.wheelCollider = this.gameObject.GetComponent<UnityEngine.WheelCollider>();
	}

	public virtual void Update()
	{
		this.wheelTransform.Rotate(0,0,this.wheelCollider.rpm / 60 * -360 * UnityEngine.Time.deltaTime);
	}
}
