/*
 * Connects a flying snail's game object to its model. Start builds the model and registers it with
 * get_snail_object. Trigger callbacks pass on the hits; boot and chewing gum count only once the
 * snail is on the ground. Every physics step, FixedUpdate moves the landing along, applies poison
 * and updates the health bar.
 */
using System;
using UnityEngine;

[Serializable]
public class SnailocopterSnailScript : MonoBehaviour
{
	public SnailocopterSnail snail;
	/// <summary>
	/// Set by OnTriggerStay during a physics step and read by the next FixedUpdate, which then
	/// clears it.
	/// </summary>
	private bool is_slowed_down;
		
	public virtual void Start()
	{
		// The same model object is shared with get_snail_object so other code can reach it.
		snail = new SnailocopterSnail(this.gameObject, Quaternion.Euler(0, 270, 0));
		((get_snail_object)this.GetComponent(typeof(get_snail_object))).snail = snail;
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "lettuce")
		{
			snail.handle_collision_lettuce();
		}
		else if (other.tag == "boot")
		{
			if (snail.state == SnailocopterSnail.enum_state.is_on_ground)
			{
				snail.handle_collision_boot(other);
			}
		}
		else if (other.tag == "gardenhose")
		{
			snail.handle_collision_gardenhose(other);
		}
	}
	
	public virtual void OnTriggerStay(Collider other)
	{
		if (other.tag == "sand")
		{
			is_slowed_down = true;
			snail.handle_collision_sand(other);
		}
		else if (other.tag == "chewinggum" && snail.state == SnailocopterSnail.enum_state.is_on_ground)
		{
			int id_used_by = ((ChewinggumSkill)other.gameObject.transform.parent.GetComponent(typeof(ChewinggumSkill))).id_used_by;
			// A gum patch slows one snail at a time. An id of 0 means nobody has claimed it yet,
			// and the snail that claims it keeps it.
			if (id_used_by == 0 || id_used_by == this.GetInstanceID())
			{
				((ChewinggumSkill)other.gameObject.transform.parent.GetComponent(typeof(ChewinggumSkill))).id_used_by = this.GetInstanceID();
				is_slowed_down = true;
				snail.handle_collision_chewinggum(other);
			}
		}
	}

	public virtual void FixedUpdate()
	{
		// Speed is reset only when no sand or gum contact marked the snail during the last step.
		if (!is_slowed_down)
		{
			snail.reset_speed();
		}
		snail.land();
		snail.update_poison_state();
		snail.UpdateHealthBarPosition();
		is_slowed_down = false;
	}
}
