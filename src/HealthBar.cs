/*
 * Shows the lettuce's health as a percentage label and as a bar that shrinks from its starting
 * width. The maximum comes from the active map on the global object. When health reaches zero,
 * Defeat is called on the Canvas's GameMenu.
 */
using System;
using UnityEngine;

using UnityEngine.UI;

[Serializable]
public class HealthBar : MonoBehaviour
{
	public int maxHealth = 500;

	private int health;

	private RectTransform rect;

	private int maxWidth;

	private Text label;

	// Use this for initialization
	public virtual void  Start()
	{
		global_gameobject glob = (global_gameobject) GameObject.FindWithTag("globalgameobject").GetComponent(typeof(global_gameobject));
		// Replaces the inspector value, so the maximum always comes from the active map's info.
		maxHealth = (int) glob.mapList[glob.active_map_index].m_lettuce_health;
		health = maxHealth;
		rect = GetComponent<RectTransform>();
		label = gameObject.transform.GetChild(0).GetComponent<Text>();
		maxWidth = (int) rect.sizeDelta.x;
	}
    
	public virtual void  reduce_by( int value )
	{
		SetHealth(health - value);
	}
    
	public virtual void  SetHealth( int value )
	{
		if (value < 0)
			value = 0;
		
		// Values above maxHealth are ignored; negative values were clamped to 0 just above.
		if (value <= maxHealth && value >= 0)
		{
			health = value;
			// Example: 250 of 500 gives 0.5, so the label reads "50%" and the bar is half of
			// maxWidth.
			float percentage = health * 1.0f/maxHealth;
			label.text = Mathf.Round(percentage * 100).ToString("F0")+"%";
			rect.sizeDelta = new Vector2(percentage * maxWidth, rect.sizeDelta.y);
		}
		
		// This is checked on every call, so any hit after zero calls Defeated again.
		if (health <= 0)
			Defeated();
	}
    
	public virtual void  Defeated()
	{
		GameMenu gameMenu = (GameMenu) GameObject.Find("Canvas").GetComponent(typeof(GameMenu));
		gameMenu.Defeat();
	}
}
