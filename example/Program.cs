// The host's part, which Unity plays in the game: builds the game scene and the main menu scene as
// their scene files would, sets what the menu would have set, and runs frames at 60 a second on the
// engine stand-in in stubs/, printing once a game second what the scene holds.
using System;
using System.Linq;
public static class Scenes
{
	public static UnityEngine.GameObject Make(string name, string tag, bool active, UnityEngine.Transform parent = null)
	{
		UnityEngine.GameObject go = new UnityEngine.GameObject(name);
		go.tag = tag;
		go.SetActive(active);
		go.transform.parent = parent;
		return go;
	}

	// A traffic car prefab with its AI T, kept out of the frame loop. wheels_[0] and [1] are the
	// front wheels, which steer as w_l and w_r.
	public static UnityEngine.GameObject Car<T>(string name) where T : UnityEngine.MonoBehaviour, new()
	{
		// The prefab is inactive, so AddComponent<T> below does not Awake its behaviours.
		// Instantiate wakes them on each active copy.
		UnityEngine.GameObject car = Scenes.Make(name,"bike_Enemy",false);
		car.AddComponent<UnityEngine.Rigidbody>();
		car.AddComponent<UnityEngine.AudioSource>();
		car.AddComponent<UnityEngine.Collider>().size = new UnityEngine.Vector3(2,2,4);
		UnityEngine.WheelCollider[] wheels = new UnityEngine.WheelCollider[4];
		for(int i = 0; i < 4; i++)
		{
			// Each wheel is parented to the car, so it is inactive through the car and is copied
			// along with it by Instantiate.
			UnityEngine.GameObject wheel = Scenes.Make("wheel" + i,"Untagged",true,car.transform);
			wheels[i] = wheel.AddComponent<UnityEngine.WheelCollider>();
			// This points at the wheel's own transform. Instantiate remaps it to the copied
			// wheel's transform.
			wheel.AddComponent<wheelspin>().wheelTransform = wheel.transform;
		}
		// dynamic binds these member names at run time on whatever T is given, so T must have each
		// of them or the assignment throws.
		dynamic ai = car.AddComponent<T>();
		// The array holds the prefab's own colliders. Instantiate clones any Object[] field and
		// remaps each entry, so every spawned car drives its own wheels.
		ai.wheels_ = wheels;
		ai.w_l = wheels[0].transform;
		ai.w_r = wheels[1].transform;
		ai.m_torq = 300f;
		ai.timer_AI = 2f;
		ai.Ai_ = true;
		return car;
	}

	// Three lanes at x = -3.5, 0 and 3.5, between two road edges that the cars' side rays see.
	private static void Road()
	{
		// The 1-wide edge boxes at x = ±7 leave inner faces at ±6.5, beyond the outer lanes. Their
		// 1000 length covers every z the cars reach.
		foreach(float x in new float[] { -7, 7 })
		{
			UnityEngine.GameObject edge = Scenes.Make("road_edge","Untagged",true);
			edge.transform.position = new UnityEngine.Vector3(x,0,0);
			edge.AddComponent<UnityEngine.Collider>().size = new UnityEngine.Vector3(1,4,1000);
		}
	}

	public static GameControl Game()
	{
		// Reset clears the scene, the timers, the clock and the settings. Everything set below
		// must come after it.
		UnityEngine.Host.Reset();
		UnityEngine.Application.loadedLevelName = "game";
		// Bike_Num 1 picks bikes_[1], which the tests expect to become active and be followed by
		// the camera. Resume 2 makes GameControl.Resume set timeScale 1.4.
		UnityEngine.PlayerPrefs.SetInt("Bike_Num",1);
		UnityEngine.PlayerPrefs.SetInt("Resume",2);
		UnityEngine.PlayerPrefs.SetInt("Sound",0);
		UnityEngine.PlayerPrefs.SetFloat("HighScore",1234.4f);
		// The tag matters: the traffic cars are expected to find this control by the
		// "GameController" tag.
		GameControl control = Scenes.Make("GameController","GameController",true).AddComponent<GameControl>();
		control.death_sound = Scenes.Make("death_sound","Untagged",false);
		control.player_health = Scenes.Make("player_health","Untagged",true);
		control.mission_fail_panel = Scenes.Make("mission_fail_panel","Untagged",true);
		control.pause_canvas_bg = Scenes.Make("pause_canvas_bg","Untagged",false);
		control.p_btn_canvas = Scenes.Make("p_btn_canvas","Untagged",true);
		// Both bikes start inactive, and GameControl is expected to activate only the chosen one.
		control.bikes_ = new UnityEngine.GameObject[] { Scenes.Make("bike0","Player",false), Scenes.Make("bike1","Player",false) };
		control.cam_ = Scenes.Make("camera","MainCamera",true).AddComponent<SmoothFollow>();
		control.lb_tex = new UnityEngine.Texture { name = "lb_tex", width = 512, height = 256 };
		EnemySpawn spawner = Scenes.Make("spawner","Untagged",true).AddComponent<EnemySpawn>();
		spawner.transform.position = new UnityEngine.Vector3(0,0,60);
		// The sweep bounds match the outer lanes at -3.5 and 3.5.
		spawner.min_point = -3.5f;
		spawner.max_point = 3.5f;
		spawner.time = 1.5f;
		spawner.cars = new UnityEngine.GameObject[] { Scenes.Car<Opponent_AI>("car_a"), Scenes.Car<Opponent_AI>("car_b") };
		// The explosion lies outside every car's hierarchy. Instantiate leaves this reference as
		// it is, so all clones share this one inactive prefab.
		UnityEngine.GameObject explosion = Scenes.Make("explosion","Untagged",false);
		foreach(UnityEngine.GameObject car in spawner.cars)
		{
			car.GetComponent<Opponent_AI>().explode = explosion;
		}
		control.Enemeies_Spwnner_POINT = spawner.gameObject;
		Scenes.Road();
		// Main and the tests find the ad plug-in by this name.
		Scenes.Make("GameObjectAdmob","Untagged",true).AddComponent<AdPlugin>();
		return control;
	}

	public static MainMenuSpawn Menu()
	{
		UnityEngine.Host.Reset();
		UnityEngine.Application.loadedLevelName = "menu";
		MainMenuSpawn spawner = Scenes.Make("spawner","Untagged",true).AddComponent<MainMenuSpawn>();
		spawner.transform.position = new UnityEngine.Vector3(0,0,60);
		spawner.time = 2;
		spawner.cars = new UnityEngine.GameObject[] { Scenes.Car<Opponent_AI_Main>("menu_car_a"), Scenes.Car<Opponent_AI_Main>("menu_car_b") };
		Scenes.Road();
		return spawner;
	}

	public static void Frames(float seconds)
	{
		// The real duration is rounded to whole 1/60 s frames, so 0.95 s gives 57 frames and 4.5 s
		// gives 270. Game time advances by that times Time.timeScale.
		for(int i = 0; i < Math.Round(seconds * 60); i++)
		{
			UnityEngine.Host.Frame(1f / 60);
		}
	}

	private static void Run(int seconds, UnityEngine.GameObject spawner, GameControl control)
	{
		for(int second = 1; second <= seconds; second++)
		{
			// g_over is raised at the start of second 9 of the game run only. The tests expect
			// game over about two game seconds later.
			if(control != null && second == 9)
			{
				Console.WriteLine("g_over set to 1");
				UnityEngine.PlayerPrefs.SetInt("g_over",1);
			}
			Scenes.Frames(1);
			// Only active objects are listed, so the inactive prefabs are left out and only
			// spawned clones appear.
			string cars = string.Join(", ",UnityEngine.GameObject.FindGameObjectsWithTag("bike_Enemy").Select(c => c.name + " x=" + c.transform.position.x.ToString("F2")));
			// After game over the spawner is expected to be inactive, so it prints as hidden.
			Console.WriteLine("t=" + second + "s spawner " + (spawner.active ? "x=" + spawner.transform.position.x.ToString("F2") : "hidden") + " timeScale=" + UnityEngine.Time.timeScale + (control != null ? " gameOver=" + control.gameOver : "") + " cars: " + cars);
		}
	}

	public static void Main()
	{
		Console.WriteLine("Game scene");
		GameControl control = Scenes.Game();
		Scenes.Run(13,control.Enemeies_Spwnner_POINT,control);
		Console.WriteLine("fail panel shown: " + control.mission_fail_panel.active + ", interstitials asked: " + UnityEngine.GameObject.Find("GameObjectAdmob").GetComponent<AdPlugin>().interstitials);
		Console.WriteLine("Main menu scene");
		// Scenes.Menu resets the host again, so nothing from the game scene carries into the menu
		// run.
		Scenes.Run(7,Scenes.Menu().gameObject,null);
	}
}
