using UnityEngine;

/// <summary>
/// MonoBehaviour side of the ninja snail: sends trigger events to the NinjaSnail model and runs its
/// timed updates in each FixedUpdate.
/// </summary>
[System.Serializable]
public class NinjaSnailScript : MonoBehaviour
{
	/* Ninja snail is the 4th type of snail-character in the game. It has regular functionality, health amount, speed etc., but the difference is that it has a cloaking skill.
	 * It is not always visible. It is invisible in the beginning, until some time has passed, and then stays visible up until the end and destruction, which possibly
	 * could be got through killing or reaching the "doom" zone - lettuce, etc. (see Snail.cs and its inherited classes for more information).
	 * This is Ninja snail's script (controller), see its model script (NinjaSnail.cs) for much more detailed solution's view.
	 */

	public NinjaSnail snail; // Ninja snail object
	private bool is_slowed_down = false; // snail can be slowed down by many objects/units (like, sand, chewinggum, for instance), so it is
										 // saved in variable "is_slowed_down" (is_slowed_down = true).
										 // It is resetted every update (Unity's function), which means that in case the snail has not been slowed down anymore
										 // its speed will be set back to normal

	void Start()
	{
		// creates model object, assignes it a prefab object and registers it with the get_snail_object component
		snail = new NinjaSnail(this.gameObject, Quaternion.Euler(0f, 270f,0f));
		(this.GetComponent(typeof(get_snail_object)) as get_snail_object).snail = snail;
	}

	void OnTriggerEnter(Collider other)
	{
	    if (other.tag == "lettuce")
	    {
	        snail.handle_collision_lettuce();
	    }

	    else if (other.tag == "boot")
	    {
	        snail.handle_collision_boot(other);
	    }

		else if (other.tag == "gardenhose"){
			snail.handle_collision_gardenhose(other);
		}
	}

	void OnTriggerStay(Collider other)
	{
		if(other.tag == "sand"){
			// The flag only lasts until the next FixedUpdate, so slowing needs OnTriggerStay to
			// fire every physics step.
			is_slowed_down = true;
			snail.handle_collision_sand(other);
		}
		else if(other.tag == "chewinggum"){
			// Reading the claim needs the gum's parent to carry ChewinggumSkill.
			int chewinggum_id = (other.gameObject.transform.parent.GetComponent(typeof(ChewinggumSkill)) as ChewinggumSkill).id_used_by;
			// if "chewinggum_id" is zero it means that the chewinggum id not occupied and may be colidded with
			// if not 0, then it has been occupied by some snail character that will slow down when in contact with it
			// make this exact snail sow down only if the snail character who is chewinggum occupant is this one
			if (chewinggum_id == 0 || chewinggum_id == this.GetInstanceID()){
				// make the chewinggum occupied and colliddable with
				(other.gameObject.transform.parent.GetComponent(typeof(ChewinggumSkill)) as ChewinggumSkill).id_used_by = this.GetInstanceID();
				is_slowed_down = true;
				snail.handle_collision_chewinggum(other);
			}
		}
	}

	void FixedUpdate()
	{
		// returns it's speed to normal or makes invisible NinjaSnail visible and keeps its health bar position updated
		if (!is_slowed_down)
		{
			// Full speed comes back the first physics step without a sand or gum contact.
			snail.reset_speed();
		}
		snail.make_visible();
		snail.update_poison_state();
		snail.UpdateHealthBarPosition();
		// Cleared after use so the next round of trigger callbacks has to set it again.
		is_slowed_down = false;
	}
}
