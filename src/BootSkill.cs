using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[Serializable]
public class BootSkill : MonoBehaviour
{
	private Animator anim;

	private bool is_stamping;

	private GameObject skill_button_go;

	
	public virtual void  Start()
	{
		anim = this.GetComponentsInChildren(typeof(Animator))[0] as Animator;
		RaycastHit hit = new RaycastHit();
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		// Layer 8 is the only layer the preview follows.
		int layerMask = (1 << 8);
		if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask) && !is_stamping)
		{
			Vector3 point = hit.point;
			transform.position = new Vector3(point.x, 0.5f, point.z);
		}
		skill_button_go = GameObject.FindWithTag("button_boot");
	}
    
	public virtual bool is_activated()
	{
		return is_stamping;
	}
    
	// To create the preview when you pass the mouse over the environment
	public virtual void  Update()
	{
		RaycastHit hit = new RaycastHit();
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		int layerMask = (1 << 8);
		// The preview freezes while stamping or paused.
		if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask) && !is_stamping && Time.timeScale != 0)
		{
            // when it is called by the pre-place part
			Vector3 point = hit.point;
			transform.position = new Vector3(point.x, 0.5f, point.z);
			
            
			// When it is clicked he has to be placed
			//inverts the mask to show the layers you are not interested in.
			layerMask = ~layerMask;
            

			if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask) && Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject() && hit.collider.tag != "lettuce")
			{
				((SkillButton) GameObject.Find("BootButton").GetComponent(typeof(SkillButton))).is_selected = false;
				((SkillButton) GameObject.FindWithTag("button_boot").GetComponent(typeof(SkillButton))).StartCooldown();
				Stamp(hit);
			}

            
		}
	}
    
	public virtual void  Stamp( RaycastHit hit )
	{
		// Once stamping, SkillButton.create will not remove this preview.
		is_stamping = true;
        
		anim.SetTrigger("Stamping");
		((SkillButton) skill_button_go.GetComponent(typeof(SkillButton))).StartCooldown();
		skill_button_go.GetComponent<Button>().interactable = false;
	}
}
