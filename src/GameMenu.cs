/*
 * Runs the in-game pause menu, the defeat screen and the round timer. Pausing sets Time.timeScale
 * to 0, blurs the main camera and hides the skill and snail health bar panels. Update toggles the
 * menu on Escape or P until the player is defeated, and it adds frame time only while the game is
 * not paused. Defeat shows that time rounded to whole seconds. Before a scene change, the time
 * scale goes back to 1 and the tagged global object is told.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;

[Serializable]
public class GameMenu : MonoBehaviour
{
	public bool paused;

	public bool defeated;

	public GameObject gameMenuPanel;

	public GameObject resultPanel;

	public GameObject skillPanel;

	public GameObject lettuceHealthBar;

	public GameObject snailHealthbarPanel;

	private float gameTime;

	public virtual void  Pause( bool  value )
	{
		paused = value;
		
		if (paused)
			Time.timeScale = 0;
		else
			Time.timeScale = 1;
		
		// The blur is on for exactly as long as the game is paused, and both panels are hidden for
		// the same span.
		Camera.main.GetComponent<BlurOptimized>().enabled = paused;
		
		skillPanel.SetActive(!paused);
		
		snailHealthbarPanel.SetActive(!paused);
	}
    
	public virtual void  ShowGameMenu( bool  value )
	{
		Pause(value);
		gameMenuPanel.SetActive(value);
	}
    
	public virtual void  Defeat()
	{
		defeated = true;
		Pause(true);
		resultPanel.SetActive(true);
		lettuceHealthBar.SetActive(false);
		Text DefeatMessage = GameObject.Find("DefeatMessage").GetComponent<Text>();
		DefeatMessage.text = "You lost after "+Mathf.Round(gameTime)+" seconds";
	}
    
	public virtual void  Update()
	{
		// After defeat these keys are ignored, so the result panel cannot be closed by toggling
		// the menu.
		if (!defeated)
			if (Input.GetKeyDown("escape") || Input.GetKeyDown(KeyCode.P))
				ShowGameMenu(!gameMenuPanel.activeSelf);
        
		if (!paused)
			gameTime += Time.deltaTime;
	}
    
	public virtual void  restart()
	{
		// Without this, timeScale would stay at 0 from the pause or the defeat and freeze the
		// reloaded scene.
		Time.timeScale=1;
		((global_gameobject)GameObject.FindWithTag("globalgameobject").GetComponent(typeof(global_gameobject))).changeScene();
		SceneManager.LoadScene("Game");
	}
    
	public virtual void  LoadScene( string name )
	{
		Time.timeScale=1;
		((global_gameobject)GameObject.FindWithTag("globalgameobject").GetComponent(typeof(global_gameobject))).changeScene();
		SceneManager.LoadScene(name);
	}

	public virtual void  Unfocus()
	{
		EventSystem.current.SetSelectedGameObject(null, null);
	}
}
