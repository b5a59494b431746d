/*
 * Drives an opponent vehicle through its wheel colliders while the GameControl found in Awake
 * reports no game over. When Ai_ is set, AI runs every timer_AI seconds: it raycasts sideways and
 * picks a target x (des_x) of 0, 3.5 or -3.5. Every frame, LineChange eases the body's x toward
 * that target and steers the wheel meshes and body yaw to match. Bullet hits, by collision or
 * trigger, lower power_ until explodeSelf sets dest_, which ends all further Update work. Touching
 * the Player zeroes the body's motion.
 */
using System;
[Serializable]
public class Opponent_AI : UnityEngine.MonoBehaviour
{
	public UnityEngine.WheelCollider[] wheels_;
	public UnityEngine.Transform w_l;
	public UnityEngine.Transform w_r;
	public bool game_over;
	public float m_torq;
	public float timer_AI;
	private float timer_;
	public GameControl game_control;
	public bool Ai_;
	public bool dummy;
	public bool dest_;
	public int power_ = 3;
	private float cur_x;
	private float des_x;
	public UnityEngine.GameObject explode;
	public virtual void Awake()
	{
		// Requires an object tagged "GameController" that carries a GameControl component. Update
		// reads its gameOver flag every frame.
		this.game_control = UnityEngine.GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControl>();
	}

	public virtual void Start()
	{
		// A stored "Sound" value of 0 means sound is on. The same check gates stopping this audio
		// at game over.
		if(UnityEngine.PlayerPrefs.GetInt("Sound",0) == 0)
		{
			this.GetComponent<UnityEngine.AudioSource>().Play();
		}
		this.cur_x = this.gameObject.transform.position.x;
		this.des_x = this.gameObject.transform.position.x;
	}

	public virtual void Update()
	{
		if(this.dest_)
		{
			return;
		}
		float speed;
		// Converts rigidbody speed from units per second to km/h. For example, 12 gives 43.2,
		// which is at or above the 40 cut-off, so torque is cut.
		speed = this.GetComponent<UnityEngine.Rigidbody>().velocity.magnitude * 3.6f;
		if(!this.game_control.gameOver)
		{
			if(this.Ai_)
			{
				// timer_ starts at 0, so the first decision happens on the first active frame and
				// then every timer_AI seconds after that.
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
			// Drives the front wheels with m_torq below 40 km/h and cuts the torque at 40 and above.
			if(speed >= 40)
			{
				this.wheels_[0].motorTorque = 0;
				this.wheels_[1].motorTorque = 0;
			}
			else
			{
				this.wheels_[0].motorTorque = this.m_torq;
				this.wheels_[1].motorTorque = this.m_torq;
			}
		}
		else
		{
			this.wheels_[0].motorTorque = 0;
			this.wheels_[1].motorTorque = 0;
			// All four wheels are braked here, so wheels_ needs at least four entries, although
			// driving uses only the first two.
			this.wheels_[0].brakeTorque = 100;
			this.wheels_[1].brakeTorque = 100;
			this.wheels_[2].brakeTorque = 100;
			this.wheels_[3].brakeTorque = 100;
			if(UnityEngine.PlayerPrefs.GetInt("Sound",0) == 0 && this.GetComponent<UnityEngine.AudioSource>().isPlaying)
			{
				this.GetComponent<UnityEngine.AudioSource>().Stop();
			}
		}
	}

	public virtual void AI()
	{
		UnityEngine.RaycastHit right_hit;
		UnityEngine.RaycastHit left_hit;
		// Both rays start 1 unit up so they clear the road. A side counts as blocked only when its
		// ray hits within 4.5; a ray that misses leaves that side clear.
		bool hitsleft;
		hitsleft = UnityEngine.Physics.Raycast(new UnityEngine.Vector3(this.transform.position.x,this.transform.position.y + 1,this.transform.position.z),UnityEngine.Vector3.left,out left_hit,100);
		bool hitsright;
		hitsright = UnityEngine.Physics.Raycast(new UnityEngine.Vector3(this.transform.position.x,this.transform.position.y + 1,this.transform.position.z),UnityEngine.Vector3.right,out right_hit,100);
		bool isleft;
		isleft = false;
		bool isright;
		isright = false;
		// isleft is set from the right-hand ray and isright from the left-hand ray. The move to
		// positive x (3.5) is the one gated by isleft.
		if(!hitsright || right_hit.distance > 4.5f)
		{
			isleft = true;
		}
		if(!hitsleft || left_hit.distance > 4.5f)
		{
			isright = true;
		}
		// More than 0.75 off centre, the target returns to 0 when the matching flag allows it. For
		// example, cur_x 3.5 with isright true gives des_x 0.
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
			// applies, des_x keeps its last value.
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
		// The lerp closes deltaTime*0.2 of the remaining gap each frame, about 0.33% at 60 fps, so
		// the sideways move slows as it nears des_x.
		new_x = UnityEngine.Mathf.Lerp(this.gameObject.transform.position.x,this.des_x,UnityEngine.Time.deltaTime * 0.2f);
		UnityEngine.Vector3 pos;
		pos = this.gameObject.transform.position;
		float _;
		pos.x = _ = new_x;
		UnityEngine.Vector3 _1;
		this.gameObject.transform.position = _1 = pos;
		this.cur_x = this.gameObject.transform.position.x;
		// Within 0.75 of des_x everything straightens. When x is above that band the vehicle is
		// heading toward lower x and calls LineChangeleft; below the band it calls
		// LineChangeright.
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
		// Body yaw settles at -90 degrees local, the driving heading. The two lane-change methods
		// lean it to -100 and -80.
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
		// Wheel meshes turn toward -30 degrees at rate deltaTime*2. LineChangeright turns them
		// toward +30 at the slower rate deltaTime.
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
			// Contact with the Player stops this body's linear and angular motion at once.
			// Hit_Brake then sets game_over one second later.
			this.gameObject.GetComponent<UnityEngine.Rigidbody>().velocity = UnityEngine.Vector3.zero;
			this.gameObject.GetComponent<UnityEngine.Rigidbody>().angularVelocity = UnityEngine.Vector3.zero;
			this.StartCoroutine(this.Hit_Brake());
		}
		if(obj.gameObject.tag.Equals("Bullet") && !this.dest_)
		{
			// power_ starts at 3, so the third hit explodes the vehicle: 3 goes to 2, 2 goes to 1,
			// and the hit at 1 starts explodeSelf.
			if(this.power_ > 1)
			{
				this.power_--;
			}
			else
			{
				this.StartCoroutine(this.explodeSelf());
			}
		}
	}

	public virtual void OnTriggerEnter(UnityEngine.Collider obj)
	{
		if(obj.gameObject.tag.Equals("Bullet") && !this.dest_)
		{
			if(this.power_ > 1)
			{
				this.power_--;
			}
			else
			{
				this.StartCoroutine(this.explodeSelf());
			}
		}
	}

	public virtual System.Collections.IEnumerator explodeSelf()
	{
		// dest_ is set before the yield, so later bullets and Update are ignored at once. The tag
		// changes only after 0.8 seconds.
		this.gameObject.GetComponent<UnityEngine.Rigidbody>().mass = 50;
		this.dest_ = true;
		UnityEngine.Object.Instantiate(this.explode,this.gameObject.transform.position,UnityEngine.Quaternion.identity);
		yield return new UnityEngine.WaitForSeconds(0.8f);
		this.gameObject.tag = "CarDestroy";
	}

	public virtual System.Collections.IEnumerator Hit_Brake()
	{
		yield return new UnityEngine.WaitForSeconds(1);
		this.game_over = true;
	}
}
