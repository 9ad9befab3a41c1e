/*
 * Lets the player browse the maps in the global object's mapList and pick one to play. NextMap and
 * PrevMap move the index within the list's bounds, activate the map now shown and start a slide.
 * Update then moves the global object from the old map's slot to the new one with a lerp, and it
 * spins every map each frame. A slot is minus the index times mapDistance along x. LoadScene saves
 * the chosen index as active_map_index before it switches scenes.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[Serializable]
public class LevelSelectionMenu : MonoBehaviour
{
	public GameObject levelInfoTitle;
    
	public GameObject nextMapButton;
    
	public GameObject prevMapButton;
    
	private int currentMap;
    
	private int lastMap;
    
	public float rotSpeed = 10.0f;
    
	private bool transition = false;
    
	private float transitionStatus;
    
	public float transitionSpeed = 1.0f;

	// Use this for initialization
	public virtual void  Start()
	{
		UpdateLevelInfo();
		// Starts at map 0's slot, which matches GetMapPosition(0).
		GameObject.FindWithTag("globalgameobject").transform.position = new Vector3(0, 0, 0);
		UpdateButtonStates();
	}
    
	public virtual void  Update()
	{
		if (transition)
		{
			// At a transitionSpeed of 1 the slide lasts about one second. transitionStatus can end
			// a little above 1, but Vector3.Lerp clamps t, so the end position holds.
			transitionStatus += transitionSpeed * Time.deltaTime;
			GameObject.FindWithTag("globalgameobject").transform.position = Vector3.Lerp(GetMapPosition(lastMap), GetMapPosition(currentMap), transitionStatus);
			if (transitionStatus >= 1.0f)
				transition = false;
		}
		// Maps keep rotating whether or not a slide is running.
		foreach (Map map in ((global_gameobject)GameObject.FindWithTag("globalgameobject").GetComponent(typeof(global_gameobject))).mapList)
			map.m_parent_gameobject.transform.Rotate(Vector3.up * rotSpeed * Time.deltaTime);
	}
    
	public virtual void  NextMap()
	{
		// At the last map currentMap is left unchanged, so the slide runs from a position to the
		// same position and nothing visibly moves.
		lastMap = currentMap;
		if (currentMap < ((global_gameobject)GameObject.FindWithTag("globalgameobject").GetComponent(typeof(global_gameobject))).mapList.Count - 1)
		{
			currentMap++;
			UpdateLevelInfo();
		}
		UpdateButtonStates();
		
		transition = true;
		transitionStatus = 0;
	}
    
	public virtual void  PrevMap()
	{
		lastMap = currentMap;
		// On map 0 the index stays the same, just as NextMap does at the last map.
		if (currentMap > 0)
		{
			currentMap--;
			UpdateLevelInfo();
		}
		UpdateButtonStates();
        
		transition = true;
		transitionStatus = 0;
	}

	public virtual Vector3 GetMapPosition(int idx)
	{
		return new Vector3((-idx) * ((global_gameobject)GameObject.FindWithTag("globalgameobject").GetComponent(typeof(global_gameobject))).mapDistance, 0, 0);
	}
    
	public virtual void  UpdateButtonStates()
	{
		// Prev is off on the first map and Next is off on the last, using the same bounds as
		// NextMap and PrevMap.
		prevMapButton.GetComponent<Button>().interactable = !(currentMap == 0);
		nextMapButton.GetComponent<Button>().interactable = currentMap < ((global_gameobject)GameObject.FindWithTag("globalgameobject").GetComponent(typeof(global_gameobject))).mapList.Count - 1;
	}
    
	public virtual void  LoadScene( string name )
	{
		((global_gameobject)GameObject.FindWithTag("globalgameobject").GetComponent(typeof(global_gameobject))).active_map_index = currentMap;
		((global_gameobject)GameObject.FindWithTag("globalgameobject").GetComponent(typeof(global_gameobject))).changeScene();
		SceneManager.LoadScene(name);
	}
    
	public virtual void  UpdateLevelInfo()
	{
		// With an empty list this skips mapList[currentMap], which would throw.
		if (((global_gameobject)GameObject.FindWithTag("globalgameobject").GetComponent(typeof(global_gameobject))).mapList.Count > 0)
			((global_gameobject)GameObject.FindWithTag("globalgameobject").GetComponent(typeof(global_gameobject))).mapList[currentMap].m_parent_gameobject.SetActive(true);
	}
}
