using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Follows the cursor at height 10 until a click starts the "Shaking" animation; the shaker child
/// then calls do_damage through its animation events.
/// </summary>
[System.Serializable]
public class SaltshakerSkill : MonoBehaviour
{
	/* Saltshaker skill consits of a saltshaker, that pours salt on a target place. After that, snail-characters that are in the zone of the salt
	 * are taking damage over time.
	 * This exact controller is responsible for putting and making correctly positioned and controlled saltshaker, detects SaltShaker's event (animation)
	 * markers and activates correct functions of the saltshaker. It also detects (and after some time functions) snail-character trigger collisions with
	 * the zone of salt and makes damage calls to it.
	 */

	Animator anim; // animator component of neccesary gameobjects

	private bool is_shaking = false; // detects if this skill object is able to follow the mouse and user may make a call for skill activity
									 // (this object is able to follow the mouse until the moment user makes a click and the saltshaker is poured)

	private Vector3 target = new Vector3(); // cursor's position in the world

	void Start()
	{
		// going where the user is pointing with a mouse
		anim = (Animator) GetComponentsInChildren(typeof (Animator))[0];
		RaycastHit hit = new RaycastHit();
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		int layerMask = 1 << 8; // layer 8 is the plane
		if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask) && !is_shaking)
		{
			Vector3 new_pos = hit.point;
			transform.position = new Vector3(new_pos.x, 10f, new_pos.z);
		}
	}

	public virtual bool is_activated()
	{
		return is_shaking; // if the saltshaker is in its animatin state, it means that it is already skilled/activated
	}

	void Update()
	{
		/*	if player didn't select to use saltshaker and if the saltshaker hasn't been used yet (is not in the animating state)
			hide it and check position continuously (saltshaker will only appear when player gets hold of the mouse */
		if(is_shaking) return;
		RaycastHit hit = new RaycastHit();
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		int layerMask = 1 << 8; // layer 8 is the plane
		// following mouse
		if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask) && !is_shaking && Time.timeScale != 0)
		{
			// not a child GameObject
			Vector3 new_pos = hit.point;
			transform.position = new Vector3(new_pos.x, 10f, new_pos.z);	target = transform.position;

			// raycast without layer mask - for detecting tags
			layerMask = ~layerMask;

			// using skill
			if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask) && Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject() && hit.collider.tag != "lettuce")
			{
				GameObject.Find("SaltShakerButton").GetComponent<SkillButton>().is_selected = false;// so the impacts of raycasts that hit SaltshakerSkill will work
				GameObject.FindWithTag("button_saltshaker").GetComponent<SkillButton>().StartCooldown();
				Shake(hit);
			}
		}
	}

	public virtual void Shake(RaycastHit hit)
	{
		// pouring
		is_shaking = true;
		anim.SetTrigger("Shaking");
	}

	public virtual void do_damage(float damage_duration, float damage_per_second)
	{
		// detects snails in the zone and makes damage
		Vector3 position = new Vector3(target.x, 1f, target.z);
		// Layer 9 holds the snails, so only their colliders enter the overlap test.
		int layerMask = 1 << 9; // layer 9 is snail

		// Every snail within radius 4 of the target at y = 1 is poisoned; any snail matched twice
		// just gets the same values set again.
		Collider[] hitColliders = Physics.OverlapSphere(position, 4f, layerMask);
		for (int i = 0; i < hitColliders.Length; i++)
		{
			get_snail_object get_snail = hitColliders[i].gameObject.GetComponent("get_snail_object") as get_snail_object;
			Snail snail = get_snail.snail as Snail;
			snail.handle_collision_salt(damage_duration, damage_per_second);
		}
	}
}
