/*
 * These tests check the two traffic spawners. The game's EnemySpawn sweeps sideways between
 * min_point and max_point, starts dropping cars at 4 s and then cycles through its prefabs every
 * 1.5 s. The menu's MainMenuSpawn starts at 1 s and copies its own rotation onto each car.
 * Spawners given a single prefab are checked as well. Cars are counted as the active objects
 * tagged "bike_Enemy", which leaves out the inactive prefabs.
 */
using System;
using System.Linq;
using Xunit;
[assembly: CollectionBehavior(DisableTestParallelization = true)]
public class SpawnerTests
{
	[Fact]
	public void GameSpawnerSweepsBetweenItsPoints()
	{
		EnemySpawn spawner = Scenes.Game().Enemeies_Spwnner_POINT.GetComponent<EnemySpawn>();
		bool rising = spawner.increase;
		int turns = 0;
		// 360 frames is 6 game seconds at timeScale 1.
		for(int frame = 0; frame < 360; frame++)
		{
			float x = spawner.transform.position.x;
			UnityEngine.Host.Frame(1f / 60);
			float step = spawner.transform.position.x - x;
			// A frame with no movement counts as a turn. The spawner must then be at or past the
			// bound it was heading for, with increase flipped.
			if(step == 0)
			{
				Assert.True(rising ? x >= spawner.max_point : x <= spawner.min_point);
				Assert.NotEqual(rising,spawner.increase);
				rising = spawner.increase;
				turns++;
			}
			else
			{
				Assert.Equal(rising,step > 0);
				// step * 60 is the speed per second, which should stay between 2 and 9 with a
				// little float slack.
				Assert.InRange(Math.Abs(step) * 60,1.99f,9.01f);
			}
		}
		Assert.InRange(turns,2,10);
	}

	[Fact]
	public void GameTrafficStartsAtFourSecondsAndCyclesThroughTheCars()
	{
		EnemySpawn spawner = Scenes.Game().Enemeies_Spwnner_POINT.GetComponent<EnemySpawn>();
		while(TrafficCarTests.Cars().Length == 0)
		{
			UnityEngine.Host.Frame(1f / 60);
		}
		// The first clone should come in the frame that crosses 4 s, so within one 1/60 s frame of
		// it.
		Assert.InRange(UnityEngine.Time.time,4,4.02f);
		Assert.Equal(new[] { "car_b(Clone)0" },TrafficCarTests.Cars().Select(c => c.name));
		Assert.Equal(spawner.transform.position,TrafficCarTests.Cars()[0].transform.position);
		Scenes.Frames(3);
		// With a 1.5 s interval, cars follow at 5.5 s and 7 s. 180 more frames end just after 7 s,
		// and the names should alternate b, a, b with a counter suffix.
		Assert.Equal(new[] { "car_b(Clone)0", "car_a(Clone)1", "car_b(Clone)2" },TrafficCarTests.Cars().Select(c => c.name));
	}

	[Fact]
	public void MenuTrafficStartsAtOneSecondAndCyclesThroughTheCars()
	{
		MainMenuSpawn spawner = Scenes.Menu();
		// A non-identity rotation is set so the test can see the clone take the spawner's
		// rotation.
		spawner.transform.rotation = new UnityEngine.Quaternion { y = 0.7f, w = 0.7f };
		while(TrafficCarTests.Cars().Length == 0)
		{
			UnityEngine.Host.Frame(1f / 60);
		}
		Assert.InRange(UnityEngine.Time.time,1,1.02f);
		Assert.Equal(spawner.transform.position,TrafficCarTests.Cars()[0].transform.position);
		Assert.Equal(spawner.transform.rotation,TrafficCarTests.Cars()[0].transform.rotation);
		Scenes.Frames(2);
		// With a 2 s interval, the second menu car comes at 3 s. Menu clones carry no counter
		// suffix.
		Assert.Equal(new[] { "menu_car_b(Clone)", "menu_car_a(Clone)" },TrafficCarTests.Cars().Select(c => c.name));
	}

	[Fact]
	public void SpawnersWithOneCarSpawnItEveryTime()
	{
		EnemySpawn game = Scenes.Game().Enemeies_Spwnner_POINT.GetComponent<EnemySpawn>();
		// With one prefab, each direct sapwn_obj call should copy that same car.
		game.cars = new[] { game.cars[0] };
		game.sapwn_obj();
		game.sapwn_obj();
		Assert.Equal(new[] { "car_a(Clone)0", "car_a(Clone)1" },TrafficCarTests.Cars().Select(c => c.name));
		MainMenuSpawn menu = Scenes.Menu();
		menu.cars = new[] { menu.cars[0] };
		menu.sapwn_obj();
		menu.sapwn_obj();
		Assert.Equal(new[] { "menu_car_a(Clone)", "menu_car_a(Clone)" },TrafficCarTests.Cars().Select(c => c.name));
	}
}
