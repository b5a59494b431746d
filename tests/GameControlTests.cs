using Xunit;
public class GameControlTests
{
	[Fact]
	public void GameStartShowsTheChosenBikeAndTheCameraFollowsIt()
	{
		GameControl control = Scenes.Game();
		// The flag is set before the first frame, so the Start that this frame runs should clear
		// it to 0 and hide the fail panel.
		UnityEngine.PlayerPrefs.SetInt("g_over",1);
		UnityEngine.Host.Frame(1f / 60);
		Assert.False(control.mission_fail_panel.active);
		Assert.Equal(0,UnityEngine.PlayerPrefs.GetInt("g_over"));
		Assert.False(control.bikes_[0].active);
		Assert.True(control.bikes_[1].active);
		Assert.Same(control.bikes_[1].transform,control.cam_.target);
		// The bike sits at z = 80, and SmoothFollow puts the camera `distance` behind it, so the
		// camera's z lands below 80 and its x matches the bike's.
		control.bikes_[1].transform.position = new UnityEngine.Vector3(3.5f,0,80);
		UnityEngine.Host.Frame(1f / 60);
		Assert.Equal(3.5f,control.cam_.transform.position.x);
		Assert.InRange(control.cam_.transform.position.z,60,79);
	}

	[Fact]
	public void GameOverComesTwoSecondsAfterTheFlagAndClearsTheRoad()
	{
		GameControl control = Scenes.Game();
		// 4.5 s gets past the first traffic spawn at 4 s, so there are cars on the road to be
		// cleared.
		Scenes.Frames(4.5f);
		Assert.NotEmpty(TrafficCarTests.Cars());
		// At timeScale 2 each 1/60 s frame adds 1/30 s of game time. 0.95 s is 57 frames, or 1.9
		// game seconds, which is still before game over. The next 0.1 s is 6 frames and brings it
		// to 2.1, which is past it.
		UnityEngine.Time.timeScale = 2;
		UnityEngine.PlayerPrefs.SetInt("g_over",1);
		Scenes.Frames(0.95f);
		Assert.False(control.gameOver);
		Scenes.Frames(0.1f);
		Assert.True(control.gameOver);
		Assert.Equal(1,UnityEngine.Time.timeScale);
		Assert.True(control.death_sound.active);
		Assert.False(control.player_health.active);
		Assert.False(control.Enemeies_Spwnner_POINT.active);
		Assert.True(control.mission_fail_panel.active);
		// The cars are expected to be gone one frame batch after gameOver, and one interstitial to
		// have been asked for.
		Scenes.Frames(0.1f);
		Assert.Empty(TrafficCarTests.Cars());
		Assert.Equal(1,UnityEngine.GameObject.Find("GameObjectAdmob").GetComponent<AdPlugin>().interstitials);
	}

	[Fact]
	public void EscapePausesAndResumesAndThePauseCanvasResumesAtTheChosenSpeed()
	{
		GameControl control = Scenes.Game();
		// Host.Press only lasts one frame, because Frame sets Input.key back to null after the
		// Update pass.
		UnityEngine.Host.Press(UnityEngine.KeyCode.Escape);
		UnityEngine.Host.Frame(1f / 60);
		Assert.True(control.pause_);
		Assert.Equal(0,UnityEngine.Time.timeScale);
		UnityEngine.Host.Press(UnityEngine.KeyCode.Escape);
		UnityEngine.Host.Frame(1f / 60);
		Assert.False(control.pause_);
		Assert.Equal(1,UnityEngine.Time.timeScale);
		control.pause_btn_canv();
		Assert.False(control.p_btn_canvas.active);
		Assert.True(control.pause_canvas_bg.active);
		Assert.Equal(0,UnityEngine.Time.timeScale);
		control.Resume();
		// With "Resume" set to 2 by Scenes.Game, resuming gives timeScale 1.4.
		Assert.Equal(1.4f,UnityEngine.Time.timeScale);
		Assert.False(control.pause_);
		Assert.True(control.p_btn_canvas.active);
		Assert.False(control.pause_canvas_bg.active);
		// After game over, Escape should no longer pause. timeScale stays at the 1.4 that the
		// Resume call just before it gave.
		control.GameOver();
		UnityEngine.Host.Frame(1f / 60);
		control.Resume();
		UnityEngine.Host.Press(UnityEngine.KeyCode.Escape);
		UnityEngine.Host.Frame(1f / 60);
		Assert.False(control.pause_);
		Assert.Equal(1.4f,UnityEngine.Time.timeScale);
	}

	[Fact]
	public void ResumeOutsideOneToFourKeepsTheGamePaused()
	{
		GameControl control = Scenes.Game();
		// Resume value 5 is outside 1..4, so timeScale should stay at the 0 that pause_btn_canv
		// set.
		UnityEngine.PlayerPrefs.SetInt("Resume",5);
		control.pause_btn_canv();
		control.Resume();
		Assert.Equal(0,UnityEngine.Time.timeScale);
	}

	[Fact]
	public void MainMenuAndRetryAskForTheirLevels()
	{
		GameControl control = Scenes.Game();
		control.main_menu();
		// main_menu asks for level index 0, and retry asks again for loadedLevelName, "game".
		Assert.Equal(0,UnityEngine.Application.levelAsked);
		control.retry();
		Assert.Equal("game",UnityEngine.Application.levelAsked);
	}

	[Fact]
	public void LeaderboardPopupIsScaledToTheScreenAndClosedByItsButtons()
	{
		GameControl control = Scenes.Game();
		// Screen is not cleared by Host.Reset, so these sizes stay for later tests. Against the
		// default 1280x800 they give GUI scales of 1920/1280 = 1.5 and 1080/800 = 1.35.
		UnityEngine.Screen.width = 1920;
		UnityEngine.Screen.height = 1080;
		control.play_signin = true;
		// GUI.Button divides the click by the matrix scale: (760, 540) becomes (506.7, 400), which
		// hits no button, so the popup stays open.
		UnityEngine.Host.Click(760,540);
		UnityEngine.Host.Frame(1f / 60);
		// The popup draws its texture and then the high score 1234.4 as "1234 km".
		Assert.Equal(new[] { "lb_tex", "1234 km" },UnityEngine.GUI.drawn);
		Assert.Equal(1.5f,UnityEngine.GUI.matrix.m00);
		Assert.Equal(1.35f,UnityEngine.GUI.matrix.m11);
		Assert.True(control.play_signin);
		// (1140, 729) becomes (760, 540), and (780, 729) below becomes (520, 540). These two
		// different points each close the popup.
		UnityEngine.Host.Click(1140,729);
		UnityEngine.Host.Frame(1f / 60);
		Assert.False(control.play_signin);
		UnityEngine.Host.Frame(1f / 60);
		Assert.Empty(UnityEngine.GUI.drawn);
		control.play_signin = true;
		UnityEngine.Host.Click(780,729);
		UnityEngine.Host.Frame(1f / 60);
		Assert.False(control.play_signin);
	}
}
