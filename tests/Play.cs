using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty world, with the example's scenes and prefabs registered.
public abstract class Play
{
	protected Play()
	{
		Host.Reset();
		global_gameobject.Instance = null;
		Scenes.Register();
	}

	protected static global_gameobject Global =>
		(global_gameobject) GameObject.FindWithTag("globalgameobject").GetComponent(typeof(global_gameobject));

	protected static GameMenu Menu => (GameMenu) GameObject.Find("Canvas").GetComponent(typeof(GameMenu));

	// From the main menu into the Game scene on the given map, the way a player goes.
	protected static void StartGame(int map = 0)
	{
		SceneManager.LoadScene("MainMenu");
		Host.Frame();
		Scenes.Click("Play");
		Host.Frame();
		for (int i = 0; i < map; i++)
			Scenes.Click("NextMap");
		Scenes.Click("Play");
		Host.Frame();
	}

	protected static void Near(float expected, float actual) => Assert.InRange(actual, expected - 0.01f, expected + 0.01f);

	protected static void Near(Vector3 expected, Vector3 actual)
	{
		Near(expected.x, actual.x);
		Near(expected.y, actual.y);
		Near(expected.z, actual.z);
	}
}
