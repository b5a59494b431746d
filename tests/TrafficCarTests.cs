/*
 * Each test drops one traffic car from the game spawner and then drives Opponent_AI (or the menu's
 * Opponent_AI_Main). It plays whole frames or calls the car's methods directly. The checks cover
 * the motor torque cut at the speed cap, sideways lane changes steered by the front wheels, and
 * lane choice from side rays against road edges or test blocks. They also cover braking at game
 * over, a crash into the player, bullets exploding the car, and wheel spin from rpm. Car() resets
 * the whole scene each time it is called.
 */
using System;
using Xunit;
public class TrafficCarTests
{
	public static UnityEngine.GameObject[] Cars()
	{
		// Only active objects match, so the inactive prefabs never count. A car whose tag changes
		// to "CarDestroy" drops out too.
		return UnityEngine.GameObject.FindGameObjectsWithTag("bike_Enemy");
	}

	// A traffic car that the game's spawner drops at x, not yet started.
	private static Opponent_AI Car(float x)
	{
		EnemySpawn spawner = Scenes.Game().Enemeies_Spwnner_POINT.GetComponent<EnemySpawn>();
		spawner.transform.position = new UnityEngine.Vector3(x,0,60);
		// The clone is awake after this call but not started; its Start runs in the next
		// Host.Frame.
		spawner.sapwn_obj();
		return Cars()[0].GetComponent<Opponent_AI>();
	}

	// Takes the road edges away, so that a car's side rays meet nothing and miss.
	private static void EmptyRoad()
	{
		// The edges are tagged "Untagged" like most objects, so they are picked out by name.
		foreach(UnityEngine.GameObject edge in Array.FindAll(UnityEngine.GameObject.FindGameObjectsWithTag("Untagged"),g => g.name == "road_edge"))
		{
			edge.SetActive(false);
		}
	}

	private static float X(UnityEngine.Component car)
	{
		return car.transform.position.x;
	}

	// Puts the car at x with blocks beside it on the sides named, lets it pick a lane `picks` times,
	// and returns where it then settles: the lane it picked.
	private static float Lane(Opponent_AI ai, UnityEngine.GameObject[] blocks, float x, bool left, bool right, int picks)
	{
		ai.transform.position = new UnityEngine.Vector3(x,0,60);
		ai.LineChange();
		for(int i = 0; i < 2; i++)
		{
			// Each block is centred 3 to one side of the car. Its 1-wide box then starts 2.5 from
			// the car's centre, outside the car's own 2-wide box. Raycast skips a box the ray
			// starts inside, so the car never sees itself.
			blocks[i].transform.position = new UnityEngine.Vector3(X(ai) + (i == 0 ? -3 : 3),0,60);
			// Raycast ignores inactive boxes, so a block only blocks the sides that were asked
			// for.
			blocks[i].SetActive(i == 0 ? left : right);
		}
		for(int i = 0; i < picks; i++)
		{
			ai.AI();
		}
		// 3000 LineChange calls are taken as enough for the car to finish moving to the lane it
		// picked.
		for(int i = 0; i < 3000; i++)
		{
			ai.LineChange();
		}
		return X(ai);
	}

	[Fact]
	public void TrafficCarDrivesBelowFortyAndChangesLanes()
	{
		Opponent_AI ai = TrafficCarTests.Car(0);
		TrafficCarTests.EmptyRoad();
		UnityEngine.Host.Frame(1f / 60);
		Assert.Same(UnityEngine.GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControl>(),ai.game_control);
		Assert.True(ai.GetComponent<UnityEngine.AudioSource>().isPlaying);
		Assert.Equal(300,ai.wheels_[0].motorTorque);
		Assert.Equal(300,ai.wheels_[1].motorTorque);
		// 11.2 m/s is 40.32 km/h, just over 40, so the next Update is expected to cut both front
		// motors.
		ai.GetComponent<UnityEngine.Rigidbody>().velocity = new UnityEngine.Vector3(0,0,11.2f);
		UnityEngine.Host.Frame(1f / 60);
		Assert.Equal(0,ai.wheels_[0].motorTorque);
		Assert.Equal(0,ai.wheels_[1].motorTorque);
		Scenes.Frames(1);
		float first = X(ai);
		// One second later the car should be 0.5 to 1 to one side, on the side its front-left
		// wheel is yawed towards.
		Assert.InRange(Math.Abs(first),0.5f,1);
		Assert.Equal(Math.Sign(first),Math.Sign(ai.w_l.localEulerAngles.y));
		Scenes.Frames(1);
		float second = X(ai);
		Assert.True(Math.Abs(second) > Math.Abs(first));
		Scenes.Frames(1);
		Assert.True(Math.Abs(X(ai)) < Math.Abs(second));
	}

	[Fact]
	public void LaneChoiceFollowsTheSideRays()
	{
		Opponent_AI ai = TrafficCarTests.Car(0);
		UnityEngine.GameObject[] blocks = new UnityEngine.GameObject[2];
		for(int i = 0; i < 2; i++)
		{
			blocks[i] = Scenes.Make("block","Untagged",true);
			blocks[i].AddComponent<UnityEngine.Collider>().size = new UnityEngine.Vector3(1,4,4);
		}
		UnityEngine.Host.Frame(1f / 60);
		for(int i = 0; i < 10; i++)
		{
			// With only the right side blocked, the car at 0 picks -3.5 every time. This is
			// repeated so a random pick can't pass by luck.
			Assert.Equal(-3.5f,TrafficCarTests.Lane(ai,blocks,0,false,true,1),0.01f);
		}
		Assert.Equal(-3.5f,TrafficCarTests.Lane(ai,blocks,0,true,true,1),0.01f);
		// The next three cases check: from -2 with the left blocked, the car goes to 0; from 0
		// with the left blocked, it reaches 3.5 after up to 30 picks; from 2 with the right
		// blocked, it goes to 0.
		Assert.Equal(0,TrafficCarTests.Lane(ai,blocks,-2,true,false,1),0.01f);
		Assert.Equal(3.5f,TrafficCarTests.Lane(ai,blocks,0,true,false,30),0.01f);
		Assert.Equal(0,TrafficCarTests.Lane(ai,blocks,2,false,true,1),0.01f);
	}

	[Fact]
	public void TrafficCarBrakesAndFallsSilentAtGameOver()
	{
		Opponent_AI ai = TrafficCarTests.Car(0);
		UnityEngine.Host.Frame(1f / 60);
		// After GameOver the car is expected to stay still for the next frame. Each wheel should
		// have motor 0 and brake 100, and the engine sound should be off.
		ai.game_control.GameOver();
		float x = X(ai);
		UnityEngine.Host.Frame(1f / 60);
		Assert.Equal(x,X(ai));
		foreach(UnityEngine.WheelCollider wheel in ai.wheels_)
		{
			Assert.Equal(0,wheel.motorTorque);
			Assert.Equal(100,wheel.brakeTorque);
		}
		Assert.False(ai.GetComponent<UnityEngine.AudioSource>().isPlaying);
	}

	[Fact]
	public void TrafficCarThatHitsThePlayerStopsAndEndsTheGameASecondLater()
	{
		Opponent_AI ai = TrafficCarTests.Car(0);
		UnityEngine.Rigidbody body = ai.GetComponent<UnityEngine.Rigidbody>();
		body.velocity = new UnityEngine.Vector3(0,0,10);
		body.angularVelocity = new UnityEngine.Vector3(0,1,0);
		// Hitting the player's bike should zero both velocities at once, and game_over should
		// follow after 1 s: false at 54 frames, true at 66.
		ai.OnCollisionEnter(new UnityEngine.Collision { gameObject = ai.game_control.bikes_[1] });
		Assert.Equal(UnityEngine.Vector3.zero,body.velocity);
		Assert.Equal(UnityEngine.Vector3.zero,body.angularVelocity);
		Scenes.Frames(0.9f);
		Assert.False(ai.game_over);
		Scenes.Frames(0.2f);
		Assert.True(ai.game_over);
	}

	private static int Explosions()
	{
		// Instantiate appends "(Clone)" and keeps the "Untagged" tag, so explosions are counted by
		// that name.
		return Array.FindAll(UnityEngine.GameObject.FindGameObjectsWithTag("Untagged"),g => g.name == "explosion(Clone)").Length;
	}

	[Fact]
	public void ThirdBulletExplodesTheCar()
	{
		Opponent_AI ai = TrafficCarTests.Car(0);
		UnityEngine.Host.Frame(1f / 60);
		UnityEngine.Collider bullet = Scenes.Make("bullet","Bullet",true).AddComponent<UnityEngine.Collider>();
		for(int i = 0; i < 3; i++)
		{
			ai.OnTriggerEnter(bullet);
		}
		Assert.True(ai.dest_);
		Assert.Equal(ai.transform.position,UnityEngine.GameObject.Find("explosion(Clone)").transform.position);
		float x = X(ai);
		// The destroyed car is expected to hold still, and its tag should change to "CarDestroy"
		// between 0.7 s and 0.85 s.
		Scenes.Frames(0.7f);
		Assert.Equal(x,X(ai));
		Assert.Equal("bike_Enemy",ai.gameObject.tag);
		Scenes.Frames(0.15f);
		Assert.Equal("CarDestroy",ai.gameObject.tag);
	}

	[Fact]
	public void BulletsCountByCollisionOrTriggerUntilTheExplosion()
	{
		Opponent_AI ai = TrafficCarTests.Car(0);
		UnityEngine.GameObject bullet = Scenes.Make("bullet","Bullet",true);
		UnityEngine.Collision hit = new UnityEngine.Collision { gameObject = bullet };
		// Collision and trigger hits from a "Bullet" object add to one count. The third hit
		// explodes the car, and later hits make no further explosion.
		ai.OnCollisionEnter(hit);
		ai.OnTriggerEnter(bullet.AddComponent<UnityEngine.Collider>());
		Assert.Equal(0,Explosions());
		ai.OnCollisionEnter(hit);
		Assert.Equal(1,Explosions());
		ai.OnCollisionEnter(hit);
		ai.OnTriggerEnter(bullet.GetComponent<UnityEngine.Collider>());
		Assert.Equal(1,Explosions());
	}

	[Fact]
	public void MenuCarChangesLanesDrivesBelowOneTwentyAndStopsOnThePlayer()
	{
		Scenes.Menu().sapwn_obj();
		Opponent_AI_Main ai = Cars()[0].GetComponent<Opponent_AI_Main>();
		TrafficCarTests.EmptyRoad();
		Scenes.Frames(1);
		Assert.InRange(Math.Abs(X(ai)),0.5f,1);
		Assert.Equal(300,ai.wheels_[0].motorTorque);
		Assert.Equal(300,ai.wheels_[1].motorTorque);
		UnityEngine.Rigidbody body = ai.GetComponent<UnityEngine.Rigidbody>();
		// 33.4 m/s is 120.24 km/h, just over the menu car's 120 cap.
		body.velocity = new UnityEngine.Vector3(0,0,33.4f);
		UnityEngine.Host.Frame(1f / 60);
		Assert.Equal(0,ai.wheels_[0].motorTorque);
		Assert.Equal(0,ai.wheels_[1].motorTorque);
		// Any object tagged "Player" counts as the player here.
		ai.OnCollisionEnter(new UnityEngine.Collision { gameObject = Scenes.Make("bike","Player",true) });
		Assert.Equal(UnityEngine.Vector3.zero,body.velocity);
		Scenes.Frames(0.9f);
		Assert.False(ai.game_over);
		Scenes.Frames(0.2f);
		Assert.True(ai.game_over);
	}

	[Fact]
	public void WheelTurnsWithItsCollider()
	{
		Opponent_AI ai = TrafficCarTests.Car(0);
		// 60 rpm is one turn a second, so after 60 frames of 1/60 s the wheel has turned 360
		// degrees about z, in the negative direction.
		ai.wheels_[2].rpm = 60;
		Scenes.Frames(1);
		Assert.Equal(-360,ai.wheels_[2].transform.localEulerAngles.z,0.1f);
	}
}
