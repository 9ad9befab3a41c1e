using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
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

	// The game on the first map, with the spawner off so that only the test's own snails crawl.
	protected static void StartQuietGame()
	{
		StartGame();
		((LoadLevel) GameObject.Find("Level").GetComponent(typeof(LoadLevel))).enabled = false;
	}

	// A snail as LoadLevel spawns it, started.
	protected static Snail Spawn(string kind, Vector3 at)
	{
		GameObject snail = (GameObject) Object.Instantiate(Resources.Load("Models/prefab_snail_" + kind), at, Quaternion.Euler(0, 270, 0));
		snail.tag = "enemy";
		Host.Frame();
		return (Snail) ((get_snail_object) snail.GetComponent(typeof(get_snail_object))).snail;
	}

	protected static bool Interactable(string button) => GameObject.Find(button).GetComponent<Button>().interactable;

	protected static void Near(float expected, float actual) => Assert.InRange(actual, expected - 0.01f, expected + 0.01f);

	protected static void Near(Vector3 expected, Vector3 actual)
	{
		Near(expected.x, actual.x);
		Near(expected.y, actual.y);
		Near(expected.z, actual.z);
	}
}
