using System.Linq;
using Xunit;
[assembly: CollectionBehavior(DisableTestParallelization = true)]
public class SpawnerTests
{
	private static UnityEngine.GameObject[] Cars()
	{
		return UnityEngine.GameObject.FindGameObjectsWithTag("bike_Enemy");
	}

	[Fact]
	public void GameTrafficStartsAtFourSecondsAndCyclesThroughTheCars()
	{
		EnemySpawn spawner = Scenes.Game().Enemeies_Spwnner_POINT.GetComponent<EnemySpawn>();
		while(Cars().Length == 0)
		{
			UnityEngine.Host.Frame(1f / 60);
		}
		Assert.InRange(UnityEngine.Time.time,4,4.02f);
		Assert.Equal(new[] { "car_b(Clone)0" },Cars().Select(c => c.name));
		Assert.Equal(spawner.transform.position,Cars()[0].transform.position);
		Scenes.Frames(3);
		Assert.Equal(new[] { "car_b(Clone)0", "car_a(Clone)1", "car_b(Clone)2" },Cars().Select(c => c.name));
	}
}
