/*
 * Unity component that switches to a scene given by name.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class HelpMenu: MonoBehaviour
{
    public virtual void Start() {}
    public virtual void LoadScene(string name)
    {
        // Default single mode closes every open scene first.
        SceneManager.LoadScene(name);
    }
}
