/*
 * Keeps one persistent manager across scene loads. The first instance builds a Map for each level
 * folder, places the maps apart and hides them. Any later copy destroys itself.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.IO;

[Serializable]
public class global_gameobject : MonoBehaviour
{
	[System.NonSerialized]
	public static object Instance;
	public List<Map> mapList;
	public float mapDistance;
	public int active_map_index;
	public string active_skill;
	public bool is_mouse_over_ui;

	public global_gameobject()
	{
		mapList = new List<Map>();
		mapDistance = 200f;
	}

	public virtual void Start()
	{
		if (Instance == null)
		{
			InitLevelList(Application.streamingAssetsPath + "/Levels/");
			UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
			// Any other copy that starts later sees Instance set and destroys its own game object.
			Instance = this;
		}
		else if (Instance != this)
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}
	
	public virtual void changeScene()
	{
		// Hides every map. Showing the next map is left to the caller.
		foreach (Map map in mapList)
		{
			map.m_parent_gameobject.SetActive(false);
		}
	}
	
	public virtual void set_mouse_over(bool value)
	{
		is_mouse_over_ui = value;
	}

	public virtual void Update()
	{
	}

	public virtual void InitLevelList(string path)
	{
		DirectoryInfo directoryInfo = new DirectoryInfo(path);
		int index = 0;
		// Each subfolder becomes one Map. For example, the third folder gets index 2 and is moved
		// 400 units along x with the default spacing of 200.
		foreach (DirectoryInfo levelDirectory in directoryInfo.GetDirectories())
		{
			Map map = new Map(levelDirectory.Name);
			map.create();
			map.m_parent_gameobject.transform.Translate(new Vector3(index * mapDistance, 0, 0));
			map.m_parent_gameobject.transform.SetParent(this.transform);
			// The map is attached to this persistent object and hidden until it is chosen.
			map.m_parent_gameobject.SetActive(false);
			this.mapList.Add(map);
			index++;
		}
	}

	public virtual void OnLevelWasLoaded(int level)
	{
	}
}
