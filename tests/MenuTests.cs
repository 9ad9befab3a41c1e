/*
 * Walks the menu scenes the way a player clicks through them. The main menu creates a single
 * global_gameobject that survives reloads, and the buttons swap which menu component the Canvas
 * holds. The level selection slides and turns the boards, while the game menu pauses, restarts and
 * leaves the Game scene. Each step clicks through Scenes, then checks the active objects, button
 * states and Time.timeScale after the frames the transitions need.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void Main_menu_loads_the_levels_once_and_leads_to_the_other_scenes()
	{
		// The first load creates the global object, which holds both maps after one frame.
		SceneManager.LoadScene("MainMenu");
		Host.Frame();
		global_gameobject global = Global;
		Assert.Equal(2, global.mapList.Count);

		// A second load keeps the same instance, with no extra maps and only the two boards as
		// children.
		SceneManager.LoadScene("MainMenu");
		Host.Frames(2);
		Assert.Same(global, global_gameobject.Instance);
		Assert.Equal(2, global.mapList.Count);
		Assert.Equal(2, global.transform.childCount);
		global.gameObject.SetActive(false);
		// Find skips inactive objects, so the deactivated global object is not found.
		Assert.Null(GameObject.Find("GlobalGameObject"));
		global.gameObject.SetActive(true);

		Scenes.Click("Play");
		Assert.NotNull(GameObject.Find("Canvas").GetComponent<LevelSelectionMenu>());
		Scenes.Click("Back");
		Scenes.Click("Help");
		Assert.NotNull(GameObject.Find("Canvas").GetComponent<HelpMenu>());
		Scenes.Click("Back");
		Assert.NotNull(GameObject.Find("Canvas").GetComponent<MainMenu>());
		Assert.False(Application.quitAsked);
		Scenes.Click("Exit");
		// Exit only sets Application.quitAsked here.
		Assert.True(Application.quitAsked);
	}

	[Fact]
	public void Level_selection_slides_between_the_maps_and_plays_the_chosen_one()
	{
		SceneManager.LoadScene("MainMenu");
		Host.Frame();
		Scenes.Click("Play");
		Host.Frame();
		global_gameobject global = Global;
		LevelSelectionMenu menu = GameObject.Find("Canvas").GetComponent<LevelSelectionMenu>();
		Assert.True(global.mapList[0].m_parent_gameobject.activeSelf);
		// On the first map there is nothing before it, so only NextMap can be clicked.
		Assert.False(Interactable("PrevMap"));
		Assert.True(Interactable("NextMap"));

		Scenes.Click("NextMap");
		// The direct second call comes when the selection is already on the last map. The asserts
		// below show it does not move past map 1.
		menu.NextMap();
		Host.Frames(60);
		Assert.True(global.mapList[1].m_parent_gameobject.activeSelf);
		Near(Vector3.zero, global.mapList[1].m_parent_gameobject.transform.position);
		Assert.True(Interactable("PrevMap"));
		Assert.False(Interactable("NextMap"));
		// 10 degrees a second about the vertical axis, for 61 frames of 0.02 s.
		Vector3 facing = global.mapList[0].m_parent_gameobject.transform.rotation * new Vector3(0, 0, 1);
		// Map 0 keeps turning while it slides away.
		Near(new Vector3((float) Math.Sin(12.2 * Math.PI / 180), 0, (float) Math.Cos(12.2 * Math.PI / 180)), facing);

		Scenes.Click("PrevMap");
		menu.PrevMap();
		Host.Frames(60);
		Near(Vector3.zero, global.mapList[0].m_parent_gameobject.transform.position);
		Assert.False(Interactable("PrevMap"));

		Scenes.Click("NextMap");
		Scenes.Click("Play");
		Host.Frame();
		// Playing from map 1 carries its index into the Game scene's Level. Only that board stays
		// active.
		Assert.Equal(1, ((LoadLevel) GameObject.Find("Level").GetComponent(typeof(LoadLevel))).glob_level);
		Assert.True(global.mapList[1].m_parent_gameobject.activeInHierarchy);
		Assert.False(global.mapList[0].m_parent_gameobject.activeSelf);
	}

	[Fact]
	public void Game_menu_pauses_restarts_and_leaves()
	{
		StartGame(1);
		GameMenu menu = Menu;
		Input.PressKey(KeyCode.Escape);
		Host.Frame();
		// Escape pauses the game: the panel opens, time stops, the camera blurs and the skill and
		// snail-bar panels hide. P reverses all of it.
		Assert.True(menu.gameMenuPanel.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Camera.main.GetComponent<BlurOptimized>().enabled);
		Assert.False(menu.skillPanel.activeSelf || menu.snailHealthbarPanel.activeSelf);
		Input.PressKey(KeyCode.P);
		Host.Frame();
		Assert.False(menu.gameMenuPanel.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Camera.main.GetComponent<BlurOptimized>().enabled);
		Assert.True(menu.skillPanel.activeSelf && menu.snailHealthbarPanel.activeSelf);

		EventSystem.current.SetSelectedGameObject(menu.skillPanel, null);
		// Unfocus clears the selected UI object.
		menu.Unfocus();
		Assert.Null(EventSystem.current.currentSelectedGameObject);

		menu.Defeat();
		Input.PressKey(KeyCode.Escape);
		Host.Frame();
		// After a defeat, Escape no longer opens the pause menu.
		Assert.False(menu.gameMenuPanel.activeSelf);
		Scenes.Click("Restart");
		Host.Frame();
		// Restart reloads the scene with a new GameMenu. Time runs again and the same map stays
		// selected.
		Assert.NotSame(menu, Menu);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, ((LoadLevel) GameObject.Find("Level").GetComponent(typeof(LoadLevel))).glob_level);

		Input.PressKey(KeyCode.Escape);
		Host.Frame();
		Scenes.Click("Main menu");
		// Leaving for the main menu from the paused state sets the time scale back to 1.
		Assert.Equal(1, Time.timeScale);
		Assert.NotNull(GameObject.Find("Canvas").GetComponent<MainMenu>());
	}
}
