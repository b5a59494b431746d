/*
 * Runs the race scene's match state. Start activates the bike at the saved "Bike_Num" index and
 * aims the follow camera at it. Update watches the "g_over" preference, which Start resets to 0,
 * and sets gameOver two seconds after it reads 1. OnGUI scales the immediate-mode GUI to the
 * Swidth x Sheight virtual size and draws the leaderboard popup while play_signin is set. Once
 * gameOver is true, OnGUI runs a one-time setup and then calls GameOver_popup on every pass.
 * Pausing goes through Escape or the canvas methods, which toggle pause_ and Time.timeScale
 * together.
 */
using System;
[Serializable]
public class GameControl : UnityEngine.MonoBehaviour
{
	public  bool gameOver;
	public  UnityEngine.GameObject death_sound;
	public  UnityEngine.GameObject[] bikes_;
	public  UnityEngine.GameObject player_health;
	public  UnityEngine.GameObject Enemeies_Spwnner_POINT;
	public  UnityEngine.GameObject[] gameObjects;
	public  SmoothFollow cam_;
	public  bool pause_;
	public  UnityEngine.GameObject mission_fail_panel;
	public  UnityEngine.GameObject pause_canvas_bg;
	public  float last_time_Scale;
	public  int Swidth = 1280;
	public  int Sheight = 800;
	public  UnityEngine.Texture pause_bg;
	public  UnityEngine.Texture gameover_bg;
	public  UnityEngine.GameObject p_btn_canvas;
	public  UnityEngine.GUIStyle pause_btn;
	public  UnityEngine.GUIStyle cash_;
	public  UnityEngine.GUIStyle menu_btn;
	public  UnityEngine.GUIStyle retry_btn;
	public  UnityEngine.GUIStyle resume_btn;
	public  UnityEngine.Texture lb_tex;
	public  UnityEngine.GUIStyle yes_btn;
	public  UnityEngine.GUIStyle no_btn;
	public  UnityEngine.GameObject objsound_;
	public  UnityEngine.GUIStyle textStyle;
	public  UnityEngine.GUIStyle text_Style;
	public  bool play_signin;
	public  bool once_over;
	public string en_ = "null";
	public virtual void Start()
	{
		this.mission_fail_panel.SetActive(false);
		UnityEngine.PlayerPrefs.SetInt("g_over",0);
		// The saved index must lie within bikes_, because the same index also picks the camera
		// target on the next line.
		this.bikes_[UnityEngine.PlayerPrefs.GetInt("Bike_Num",0)].active = true;
		this.cam_.target = this.bikes_[UnityEngine.PlayerPrefs.GetInt("Bike_Num",0)].transform;
	}

	public virtual void DestroyEnemies()
	{
		// Finds every object tagged "bike_Enemy" that exists at the moment of the call and
		// destroys each one. The found array stays in gameObjects.
		this.gameObjects = UnityEngine.GameObject.FindGameObjectsWithTag("bike_Enemy");
		for(int i = 0; i < this.gameObjects.Length; i++)
		{
			UnityEngine.Object.Destroy(this.gameObjects[i]);
		}
	}

	public virtual void fail_karo()
	{
		this.gameOver = true;
	}

	public virtual void Update()
	{
		if(UnityEngine.PlayerPrefs.GetInt("g_over") == 1)
		{
			// While the flag stays at 1, this schedules one more delayed call every frame. Each
			// call only sets gameOver to true, so the repeats change nothing further.
			this.Invoke("fail_karo",2);
		}
		if(UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
		{
			if(!this.pause_ && !this.gameOver)
			{
				this.pause_ = true;
				// Escape only pauses when not already paused and not over. A second press resumes
				// at normal speed.
				UnityEngine.Time.timeScale = 0;
			}
			else if(this.pause_)
			{
				this.pause_ = false;
				UnityEngine.Time.timeScale = 1;
			}
		}
	}

	public virtual void GameOver()
	{
		this.gameOver = true;
	}

	public virtual void OnGUI()
	{
		AutoResize(Swidth,Sheight);
		if(this.play_signin)
		{
			this.LeaderBoard_PopUp();
		}
		if(this.gameOver)
		{
			// once_over limits the time-scale reset and the message send to the first game-over
			// frame, while the popup below is redrawn on every pass.
			if(!this.once_over)
			{
				this.once_over = true;
				UnityEngine.Time.timeScale = 1;
				UnityEngine.GameObject.Find("GameObjectAdmob").SendMessage("showChartboostInterstitial");
			}
			this.GameOver_popup();
		}
	}

	public virtual void pause_btn_canv()
	{
		this.pause_ = true;
		this.p_btn_canvas.SetActive(false);
		this.pause_canvas_bg.SetActive(true);
		this.pause_ = true;
		UnityEngine.Time.timeScale = 0;
	}

	public virtual void LeaderBoard_PopUp()
	{
		// Centres the texture in virtual coordinates. For example, at 1280x800 a 400x300 texture
		// is drawn at (440, 250).
		UnityEngine.GUI.DrawTexture(new UnityEngine.Rect((Swidth / 2) - (this.lb_tex.width / 2),(Sheight / 2) - (this.lb_tex.height / 2),this.lb_tex.width,this.lb_tex.height),this.lb_tex);
		UnityEngine.GUI.Label(new UnityEngine.Rect((Swidth / 2) - 125,Sheight / 2,300,100),UnityEngine.PlayerPrefs.GetFloat("HighScore",0).ToString("F0") + " km",this.text_Style);
		if(UnityEngine.GUI.Button(new UnityEngine.Rect(((Swidth / 2) - 159) - 40,(Sheight / 2) + 80,159,127),string.Empty,this.yes_btn))
		{
			this.play_signin = false;
		}
		if(UnityEngine.GUI.Button(new UnityEngine.Rect((Swidth / 2) + 40,(Sheight / 2) + 80,159,127),string.Empty,this.no_btn))
		{
			this.play_signin = false;
		}
	}

	public virtual void Resume()
	{
		// Maps the stored "Resume" level 1 to 4 onto timeScale 1.2 to 1.8 in steps of 0.2. Any
		// other value leaves timeScale as it is.
		if(UnityEngine.PlayerPrefs.GetInt("Resume") == 1)
		{
			UnityEngine.Time.timeScale = 1.2f;
		}
		if(UnityEngine.PlayerPrefs.GetInt("Resume") == 2)
		{
			UnityEngine.Time.timeScale = 1.4f;
		}
		if(UnityEngine.PlayerPrefs.GetInt("Resume") == 3)
		{
			UnityEngine.Time.timeScale = 1.6f;
		}
		if(UnityEngine.PlayerPrefs.GetInt("Resume") == 4)
		{
			UnityEngine.Time.timeScale = 1.8f;
		}
		this.pause_ = false;
		this.pause_canvas_bg.SetActive(false);
		this.p_btn_canvas.SetActive(true);
	}

	public virtual void PausePopUp()
	{
	}

	public virtual void main_menu()
	{
		UnityEngine.Application.LoadLevel(0);
	}

	public virtual void retry()
	{
		UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevelName);
	}

	public virtual void GameOver_popup()
	{
		// This runs on every OnGUI pass after game over, so these activations and the enemy
		// cleanup repeat each frame.
		this.death_sound.SetActive(true);
		this.player_health.SetActive(false);
		this.Invoke("DestroyEnemies",0);
		this.Enemeies_Spwnner_POINT.SetActive(false);
		this.mission_fail_panel.SetActive(true);
	}

	public static void AutoResize(int screenWidth, int screenHeight)
	{
		UnityEngine.Vector2 ratio;
		// Scale factors from the virtual size to the real screen. For example, a 1920x1080 screen
		// gives a ratio of (1.5, 1.35). Dividing by a float avoids integer division.
		ratio = new UnityEngine.Vector2(UnityEngine.Screen.width / (float)screenWidth,UnityEngine.Screen.height / (float)screenHeight);
		// The matrix scales every later GUI rectangle, so layout code can work in 1280x800-style
		// virtual coordinates.
		UnityEngine.GUI.matrix = UnityEngine.Matrix4x4.TRS(UnityEngine.Vector3.zero,UnityEngine.Quaternion.identity,new UnityEngine.Vector3(ratio.x,ratio.y,1));
	}
}
