// The start: plays the engine's part the way a player goes, from the main menu through a level
// selection to a game that the snails win, then back to the main menu and out.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	public static int Main()
	{
		Scenes.Register();
		SceneManager.LoadScene("MainMenu");
		Host.Frames(2);
		global_gameobject global = (global_gameobject) GameObject.FindWithTag("globalgameobject").GetComponent(typeof(global_gameobject));
		Console.WriteLine("Levels loaded: " + string.Join(", ", global.mapList.Select(map => map.m_level_name)));

		Scenes.Click("Play");
		Host.Frames(2);
		Scenes.Click("NextMap");
		Host.Frames(60);
		Scenes.Click("Play");
		Console.WriteLine("Level chosen: " + global.mapList[global.active_map_index].m_level_name);
		Host.Frame();

		GameMenu menu = (GameMenu) GameObject.Find("Canvas").GetComponent(typeof(GameMenu));
		Collider lettuce = (Collider) GameObject.FindWithTag("lettuce").GetComponent(typeof(Collider));
		Text label = GameObject.FindWithTag("healthbar").transform.GetChild(0).GetComponent<Text>();
		while (!menu.defeated)
		{
			Host.Frame();
			// The engine's physics: the first snail whose script has started reaches the lettuce.
			GameObject snail = GameObject.FindWithTag("enemy");
			if (snail != null && ((get_snail_object) snail.GetComponent(typeof(get_snail_object))).snail != null)
			{
				Console.WriteLine("Snail spawned: " + snail.name + " at " + snail.transform.position);
				snail.SendMessage("OnTriggerEnter", lettuce);
				Console.WriteLine("Lettuce: " + label.text);
			}
		}
		Console.WriteLine(GameObject.Find("DefeatMessage").GetComponent<Text>().text);

		Scenes.Click("Main menu");
		Host.Frames(2);
		Scenes.Click("Exit");
		Console.WriteLine(Application.quitAsked ? "Quit." : "Exit did not quit.");
		return Application.quitAsked ? 0 : 1;
	}
}
