using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Follows the cursor at a fixed height of 30 until the first valid click, then drops the gum by
/// handing its child to physics and destroys the whole skill object after lifetime_chewinggum
/// seconds.
/// </summary>
[System.Serializable]
public class ChewinggumSkill : MonoBehaviour
{
	/* Chewinggum skill consists of throwing a chewinggum on the ground on where you let go of the mouse. Snail-characters that become
	 * to collision with the chewinggum will go slower */

	public float lifetime_chewinggum = 10f; // lifetime of the chewinggum in the game world
	public float speed_penalty; // how much does a snail get slowed down after getting in contact with chewinggum
	/// <summary>
	/// Zero means free; otherwise it holds the GetInstanceID of the snail scripts' component that
	/// claimed it, and nothing here ever sets it back to zero.
	/// </summary>
	public int id_used_by = 0; 	   // which snail was the chewinggum used by for clear assignment (see the explanation below)

	/*
		"id_used_by" is another variable that is very specific to the chewinggum skill.
		It is used, because if snail is in the chewinggum, it would get slowed down. If another snail-character would come
		to that chewinggum in the time when a snail is still in the chewinggum its slowing down effect would be applied only to the
		first character interacting with the chewinggum. To avoid this, chewinggum will store id of the first snail-character that
		will collide with it via a trigger collider, ignoring all the other snail-characters until that snail
		collides with something (i.e. makes the chewinggum to disappear). After this, chewinggum will be able to affect the next snail-character.

		Why "id_used_by" and not "bool is_used"? Because object can go out of collider and back in, which would trigger OnTriggerExit
		function of the snail charachter when going out, erasing the speed penalty even though the snail is still in the chewinggum.
	*/

	private bool is_falling = false; // check if ChewinggumSkill is "skilled", so it no longer follows the mouse
	private Vector3 target = new Vector3(); //  cursor's position in the world
	private GameObject chewinggum;

	void Start()
	{
		// going where the user is pointing with a mouse
		RaycastHit hit = new RaycastHit();
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		// Only the ground plane is hit here, so the gum lines up over the ground even when the
		// cursor is over a snail.
		int layerMask = 1 << 8; // layer 8 is the plane
		if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask))
		{
			Vector3 new_pos = hit.point;
			transform.position = new Vector3(new_pos.x, 30f, new_pos.z);
		}

		// Child 0 must be the gum body with a Rigidbody; Update turns off its isKinematic to let
		// it fall.
		chewinggum = transform.GetChild(0).gameObject; // getting chewinggum
	}

	public virtual bool is_activated()
	{
		return is_falling; // in the case that it is falling from above it has been activated already
	}

	void Update()
	{
		/* if player didn't select to use chewinggum and if the chewinggum hasn't been used yet (and set falling)
		hide it and check position continuously (chewinggum will only appear when player gets hold of the mouse) */

		if(is_falling) return;
		RaycastHit hit = new RaycastHit();
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		int layerMask = 1 << 8; // layer 8 is the plane
		// following mouse
		if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask) && !is_falling && Time.timeScale != 0)
		{
			// not a child GameObject
			Vector3 new_pos = hit.point;
			transform.position = new Vector3(new_pos.x, 30f, new_pos.z);
			target = transform.position;

			// raycast without layer mask - for detecting tags
			layerMask = ~layerMask;

			// falling
			if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask) && Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject() &&	hit.collider.tag != "lettuce")
			{
				// The button's flag is cleared before the cooldown starts, which lets raycasts
				// that hit the skill object do their work again.
				GameObject.Find("ChewingGumButton").GetComponent<SkillButton>().is_selected = false; // so the impacts of raycasts that hit ChewinggumSkill will work
				GameObject.FindWithTag("button_chewinggum").GetComponent<SkillButton>().StartCooldown();
				is_falling = true;
				// Until this line the gum stays kinematic and just hangs at y = 30 under the
				// cursor.
				chewinggum.GetComponent<Rigidbody>().isKinematic = false;
				Destroy(gameObject, lifetime_chewinggum);
			}
		}
	}
}
