/*
 * Main menu buttons: LoadScene opens the named scene, and Exit quits the application.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class MainMenu : MonoBehaviour
{
	// Use this for initialization
	public virtual void  Start()
	{
        
	}
    
	public virtual void  LoadScene( string name )
	{
		SceneManager.LoadScene(name);
	}

	public virtual void Exit()
	{
		Application.Quit();
	}
}
