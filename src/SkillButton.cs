/*
 * Handles one skill button in the HUD. Pointer enter and exit tell the global object whether the
 * mouse is over the button. create makes this button's skill the active one and spawns its preview
 * object. StartCooldown disables the button and shows a child shade image, and Update drains that
 * shade and enables the button again when the cooldown runs out. Other skills' objects are found
 * by the clone name "prefab_<skill>(Clone)" and their buttons by the tag "button_<skill>", so
 * prefab names and tags must follow these patterns. BootSkill also calls StartCooldown when a
 * stamp fires.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[Serializable]
public class SkillButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	public Vector3 hoverScale = new Vector3(1.4f, 1.4f, 1.4f);

	public bool is_selected;

	private Vector3 initialScale;

	public string type_name = string.Empty;

	public int cooldownTime = 5;

	private float cooldown;

	// Object that apears in the center
	private GameObject gameobject;

	/// <summary>
	/// Every SkillButton runs this, so the garden hose button is deselected and put on cooldown
	/// once for each button in the scene.
	/// </summary>
	public virtual void  Start()
	{
		initialScale = transform.localScale;
		
        // First skill avaible
		((SkillButton) GameObject.Find("GardenHoseButton").GetComponent(typeof(SkillButton))).is_selected = false;
		((SkillButton) GameObject.FindWithTag("button_gardenhose").GetComponent(typeof(SkillButton))).StartCooldown();

	}

	public virtual void OnPointerEnter(PointerEventData eventData)
	{
		((global_gameobject)GameObject.FindWithTag("globalgameobject").GetComponent(typeof(global_gameobject))).set_mouse_over(true);
	}
	public virtual void OnPointerExit(PointerEventData eventData)
	{
		((global_gameobject)GameObject.FindWithTag("globalgameobject").GetComponent(typeof(global_gameobject))).set_mouse_over(false);
	}

	public virtual void  create()
	{
		// One of the first updates of the game, when in body of updates no type of skill activated then nothing happens, but when one skill is activated the others not be able to be chosen.
		string active_skill = ((global_gameobject)GameObject.FindWithTag("globalgameobject").GetComponent(typeof(global_gameobject))).active_skill;
        
		// When a different skill is switched to, the previous skill's preview is destroyed and its
		// button deselected, but only if that skill has not fired yet. A skill that has already
		// fired is left to finish.
		if (active_skill != type_name)
		{
			if (active_skill != string.Empty)
			{
				// Find returns null when no clone with that name exists, and in that case nothing
				// is cleared.
				GameObject instance_gameobject = GameObject.Find("prefab_" + active_skill + "(Clone)");
				if (instance_gameobject != null)
				{
					switch (active_skill)
					{
                        
						case "saltshaker" : 
							if (!((SaltshakerSkill) instance_gameobject.GetComponent(typeof(SaltshakerSkill))).is_activated())
							{
								UnityEngine.Object.Destroy(GameObject.Find("prefab_" + active_skill + "(Clone)"));
								((SkillButton) GameObject.FindWithTag("button_" + active_skill).GetComponent(typeof(SkillButton))).is_selected = false;
							}
							
							break;
                        
						case "boot" : 
							if (!((BootSkill) instance_gameobject.GetComponent(typeof(BootSkill))).is_activated())
							{
								UnityEngine.Object.Destroy(GameObject.Find("prefab_" + active_skill + "(Clone)"));
								((SkillButton) GameObject.FindWithTag("button_" + active_skill).GetComponent(typeof(SkillButton))).is_selected = false;
							}
                            
							break;

                        // The magnifier and garden hose objects are left in place when another
                        // skill is picked.
                        case "magnifier":
                            break;
                        
						case "sand" : 
							if (!((SandSkill) instance_gameobject.GetComponent(typeof(SandSkill))).is_activated())
							{
								UnityEngine.Object.Destroy(GameObject.Find("prefab_" + active_skill + "(Clone)"));
								((SkillButton) GameObject.FindWithTag("button_" + active_skill).GetComponent(typeof(SkillButton))).is_selected = false;
							}
							break;
                        
						case "chewinggum" : 
							if (!((ChewinggumSkill) instance_gameobject.GetComponent(typeof(ChewinggumSkill))).is_activated())
							{
								UnityEngine.Object.Destroy(GameObject.Find("prefab_" + active_skill + "(Clone)"));
								((SkillButton) GameObject.FindWithTag("button_" + active_skill).GetComponent(typeof(SkillButton))).is_selected = false;
							}
							break;
                        
						case "gardenhose" : 
							break;
					}
				}
			}
		}
		((global_gameobject)GameObject.FindWithTag("globalgameobject").GetComponent(typeof(global_gameobject))).active_skill = type_name;
		// Clicking an already selected button spawns nothing new. Once is_selected is cleared, as
		// BootSkill does when it stamps, the next click spawns a new preview at the origin.
		if (!is_selected)
		{
			is_selected = true;
			// Unity names this clone "prefab_<type_name>(Clone)", which is the name create looks
			// for when the next skill is switched to.
			gameobject = Instantiate(Resources.Load("Models/prefab_" + type_name), new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0)) as GameObject;
		}
	}
    
	public virtual void  StartCooldown()
	{
		cooldown = this.cooldownTime;
		this.GetComponent<Button>().interactable = false;
		this.transform.GetChild(0).gameObject.SetActive(true);
	}
    
	// Update is called once per frame
	public virtual void  Update()
	{
		// Update cooldown
		if (cooldown > 0)
		{
			cooldown -= Time.deltaTime;
			// Clamped at 0 so the shade's fill never goes negative.
			if (cooldown < 0)
				cooldown = 0;
		}
        
		GameObject shade = this.transform.GetChild(0).gameObject;
		// Example: with cooldownTime 5, the fill is 1.0 at the start, 0.5 after 2.5 s and 0 at 5
		// s.
		shade.GetComponent<Image>().fillAmount = cooldown / this.cooldownTime;
        
		// When cooldown ends, enable button
		if (cooldown <= 0)
		{
			// This runs on every frame once the cooldown is over, so a button set non-interactable
			// without a cooldown turns back on the next frame.
			this.GetComponent<Button>().interactable = true;
			shade.SetActive(false);
		}
	}
}
