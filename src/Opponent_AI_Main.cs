/*
 * Lane-weaving driver with no game state: it has no GameControl, damage or sound, and applies
 * m_torq up to 120 km/h. When Ai_ is set, AI runs every timer_AI seconds, raycasts both sides and
 * picks des_x of 0, 3.5 or -3.5. Each frame, LineChange eases x toward des_x and steers the wheel
 * meshes and body yaw. A Player contact zeroes the body's motion and sets game_over a second
 * later.
 */
using System;
[Serializable]
public class Opponent_AI_Main : UnityEngine.MonoBehaviour
{
	public UnityEngine.WheelCollider[] wheels_;
	public UnityEngine.Transform w_l;
	public UnityEngine.Transform w_r;
	public bool game_over;
	public float m_torq;
	public float timer_AI;
	public float timer_;
	public bool Ai_;
	private float cur_x;
	private float des_x;
	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
		this.cur_x = this.gameObject.transform.position.x;
		this.des_x = this.gameObject.transform.position.x;
	}

	public virtual void Update()
	{
		float speed;
		// Speed in km/h from units per second. For example, 30 gives 108, which is under 120 so
		// torque applies; 34 gives 122.4, which cuts torque.
		speed = this.GetComponent<UnityEngine.Rigidbody>().velocity.magnitude * 3.6f;
		if(this.Ai_)
		{
			// timer_ is public, so a value set in the Inspector delays the first decision. At 0,
			// the first decision happens on the first frame.
			if(this.timer_ > 0)
			{
				this.timer_ -= UnityEngine.Time.deltaTime;
			}
			else
			{
				this.timer_ = this.timer_AI;
				this.AI();
			}
		}
		this.LineChange();
		if(speed < 120)
		{
			// Only wheels_[0] and wheels_[1] receive torque, and this component never sets brake
			// torque.
			this.wheels_[0].motorTorque = this.m_torq;
			this.wheels_[1].motorTorque = this.m_torq;
		}
		else
		{
			this.wheels_[0].motorTorque = 0;
			this.wheels_[1].motorTorque = 0;
		}
	}

	public virtual void AI()
	{
		UnityEngine.RaycastHit right_hit;
		UnityEngine.RaycastHit left_hit;
		bool hitsleft;
		hitsleft = UnityEngine.Physics.Raycast(new UnityEngine.Vector3(this.transform.position.x,this.transform.position.y + 1,this.transform.position.z),UnityEngine.Vector3.left,out left_hit,100);
		bool hitsright;
		hitsright = UnityEngine.Physics.Raycast(new UnityEngine.Vector3(this.transform.position.x,this.transform.position.y + 1,this.transform.position.z),UnityEngine.Vector3.right,out right_hit,100);
		bool isleft;
		isleft = false;
		bool isright;
		isright = false;
		// A side counts as blocked only when its ray hits within 4.5; a missed ray leaves it clear.
		// The right-hand result feeds isleft.
		if(!hitsright || right_hit.distance > 4.5f)
		{
			isleft = true;
		}
		if(!hitsleft || left_hit.distance > 4.5f)
		{
			isright = true;
		}
		// More than 0.75 off centre, the target resets to 0 if the side flag allows it. For cur_x
		// -3.5 that requires isleft.
		if(this.cur_x > 0.75f && isright)
		{
			this.des_x = 0;
		}
		else if(this.cur_x < -0.75f && isleft)
		{
			this.des_x = 0;
		}
		else
		{
			int rand;
			// rand is 0 or 1. A 1 with isleft picks 3.5; otherwise isright picks -3.5. If neither
			// applies, des_x stays as it was.
			rand = UnityEngine.Random.Range(0,2);
			if(rand > 0 && isleft)
			{
				this.des_x = 3.5f;
			}
			else if(isright)
			{
				this.des_x = -3.5f;
			}
		}
	}

	public virtual void LineChange()
	{
		float new_x;
		// Each frame moves x by deltaTime*0.2 of the gap. For example, x 0, des_x 3.5 and
		// deltaTime 0.02 give a step of 0.014.
		new_x = UnityEngine.Mathf.Lerp(this.gameObject.transform.position.x,this.des_x,UnityEngine.Time.deltaTime * 0.2f);
		UnityEngine.Vector3 pos;
		pos = this.gameObject.transform.position;
		float _;
		pos.x = _ = new_x;
		UnityEngine.Vector3 _1;
		this.gameObject.transform.position = _1 = pos;
		this.cur_x = this.gameObject.transform.position.x;
		// The 0.75 dead band chooses the steering. Above it the body turns via LineChangeleft,
		// below it via LineChangeright, and inside it everything straightens.
		if(this.cur_x > this.des_x + 0.75f)
		{
			this.LineChangeleft();
		}
		else if(this.cur_x < this.des_x - 0.75f)
		{
			this.LineChangeright();
		}
		else
		{
			this.StraightLine();
		}
	}

	public virtual void StraightLine()
	{
		float obj_wleft;
		// Wheel meshes return to 0 at rate deltaTime*4, twice the rate at which the body returns
		// to -90 below.
		obj_wleft = UnityEngine.Mathf.LerpAngle(this.w_l.localEulerAngles.y,0,UnityEngine.Time.deltaTime * 4);
		UnityEngine.Vector3 ang_wleft;
		ang_wleft = this.w_l.localEulerAngles;
		float _;
		ang_wleft.y = _ = obj_wleft;
		UnityEngine.Vector3 _1;
		this.w_l.localEulerAngles = _1 = ang_wleft;
		float obj_wright;
		obj_wright = UnityEngine.Mathf.LerpAngle(this.w_r.localEulerAngles.y,0,UnityEngine.Time.deltaTime * 4);
		UnityEngine.Vector3 ang_wright;
		ang_wright = this.w_r.localEulerAngles;
		float _2;
		ang_wright.y = _2 = obj_wright;
		UnityEngine.Vector3 _3;
		this.w_r.localEulerAngles = _3 = ang_wright;
		float obj;
		obj = UnityEngine.Mathf.LerpAngle(this.gameObject.transform.localEulerAngles.y,-90,UnityEngine.Time.deltaTime * 2);
		UnityEngine.Vector3 ang;
		ang = this.gameObject.transform.localEulerAngles;
		float _4;
		ang.y = _4 = obj;
		UnityEngine.Vector3 _5;
		this.gameObject.transform.localEulerAngles = _5 = ang;
		int obj_rot_x;
		obj_rot_x = 0;
		UnityEngine.Vector3 ang_x;
		// World x and then z rotation are written to 0, so tilt from contacts is cleared on
		// straight stretches.
		ang_x = this.gameObject.transform.eulerAngles;
		float _6;
		ang_x.x = _6 = obj_rot_x;
		UnityEngine.Vector3 _7;
		this.gameObject.transform.eulerAngles = _7 = ang_x;
		int obj_rot_z;
		obj_rot_z = 0;
		UnityEngine.Vector3 ang_z;
		ang_z = this.gameObject.transform.eulerAngles;
		float _8;
		ang_z.z = _8 = obj_rot_z;
		UnityEngine.Vector3 _9;
		this.gameObject.transform.eulerAngles = _9 = ang_z;
	}

	public virtual void LineChangeleft()
	{
		float obj_wleft;
		// Steering toward -30 degrees uses rate deltaTime*2, twice the rate LineChangeright uses
		// toward +30.
		obj_wleft = UnityEngine.Mathf.LerpAngle(this.w_l.localEulerAngles.y,-30,UnityEngine.Time.deltaTime * 2);
		UnityEngine.Vector3 ang_wleft;
		ang_wleft = this.w_l.localEulerAngles;
		float _;
		ang_wleft.y = _ = obj_wleft;
		UnityEngine.Vector3 _1;
		this.w_l.localEulerAngles = _1 = ang_wleft;
		float obj_wright;
		obj_wright = UnityEngine.Mathf.LerpAngle(this.w_r.localEulerAngles.y,-30,UnityEngine.Time.deltaTime * 2);
		UnityEngine.Vector3 ang_wright;
		ang_wright = this.w_r.localEulerAngles;
		float _2;
		ang_wright.y = _2 = obj_wright;
		UnityEngine.Vector3 _3;
		this.w_r.localEulerAngles = _3 = ang_wright;
		float obj;
		// While the target lies at lower x, body yaw leans 10 degrees past the -90 heading.
		obj = UnityEngine.Mathf.LerpAngle(this.gameObject.transform.localEulerAngles.y,-100,UnityEngine.Time.deltaTime);
		UnityEngine.Vector3 ang;
		ang = this.gameObject.transform.localEulerAngles;
		float _4;
		ang.y = _4 = obj;
		UnityEngine.Vector3 _5;
		this.gameObject.transform.localEulerAngles = _5 = ang;
	}

	public virtual void LineChangeright()
	{
		float obj_wleft;
		obj_wleft = UnityEngine.Mathf.LerpAngle(this.w_l.localEulerAngles.y,30,UnityEngine.Time.deltaTime);
		UnityEngine.Vector3 ang_wleft;
		ang_wleft = this.w_l.localEulerAngles;
		float _;
		ang_wleft.y = _ = obj_wleft;
		UnityEngine.Vector3 _1;
		this.w_l.localEulerAngles = _1 = ang_wleft;
		float obj_wright;
		obj_wright = UnityEngine.Mathf.LerpAngle(this.w_r.localEulerAngles.y,30,UnityEngine.Time.deltaTime);
		UnityEngine.Vector3 ang_wright;
		ang_wright = this.w_r.localEulerAngles;
		float _2;
		ang_wright.y = _2 = obj_wright;
		UnityEngine.Vector3 _3;
		this.w_r.localEulerAngles = _3 = ang_wright;
		float obj;
		obj = UnityEngine.Mathf.LerpAngle(this.gameObject.transform.localEulerAngles.y,-80,UnityEngine.Time.deltaTime);
		UnityEngine.Vector3 ang;
		ang = this.gameObject.transform.localEulerAngles;
		float _4;
		ang.y = _4 = obj;
		UnityEngine.Vector3 _5;
		this.gameObject.transform.localEulerAngles = _5 = ang;
	}

	public virtual void OnCollisionEnter(UnityEngine.Collision obj)
	{
		if(obj.gameObject.tag.Equals("Player"))
		{
			// Stops linear and angular motion at the moment of contact. Hit_Brake then sets
			// game_over after one second.
			this.gameObject.GetComponent<UnityEngine.Rigidbody>().velocity = UnityEngine.Vector3.zero;
			this.gameObject.GetComponent<UnityEngine.Rigidbody>().angularVelocity = UnityEngine.Vector3.zero;
			this.StartCoroutine(this.Hit_Brake());
		}
	}

	public virtual System.Collections.IEnumerator Hit_Brake()
	{
		yield return new UnityEngine.WaitForSeconds(1);
		this.game_over = true;
	}
}
