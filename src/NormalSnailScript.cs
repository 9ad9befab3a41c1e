using UnityEngine;

[System.Serializable]
public class NormalSnailScript : MonoBehaviour
{
	/* Simple snail type, that is the 1st type of snail-character in the game. It has default functionality, health amount, image, etc. ,
	 * This is Normal snail's script (controller). */

	public NormalSnail snail; // Normal snail object
	/// <summary>
	/// Cleared at the end of every FixedUpdate; OnTriggerStay has to set it again for the slowdown
	/// to last.
	/// </summary>
	private bool is_slowed_down = false; // snail can be slowed down by many objects/units (like, sand, chewinggum, for instance), so it is
										 // saved in variable "is_slowed_down" (is_slowed_down = true).
										 // It is resetted every update (Unity's function), which means that in case the snail has not been slowed down anymore
										 // its speed will be set back to normal
	void Start()
	{
		// creates model object, assignes it a prefab object and registers it with the get_snail_object component
		snail = new NormalSnail(this.gameObject, Quaternion.Euler(0f, 270f,0f));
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
			is_slowed_down = true;
			snail.handle_collision_sand(other);
		}
		else if(other.tag == "chewinggum"){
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
		// returns it's speed to normal and keeps its health bar position updated
		if (!is_slowed_down)
		{
			// Speed goes back to base when no slowing contact came in since the last physics step.
			snail.reset_speed();
		}
		snail.update_poison_state();
		snail.UpdateHealthBarPosition();
		is_slowed_down = false;
	}
}
