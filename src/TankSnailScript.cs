/*
 * Connects a tank snail's game object to its model. It works like the flying snail's script but
 * has no landing step and no ground checks, so every boot and chewing gum contact counts. Each
 * FixedUpdate resets speed unless the snail was slowed, then applies poison and moves the health
 * bar.
 */
using System;
using UnityEngine;

[Serializable]
public class TankSnailScript : MonoBehaviour
{
	public TankSnail snail;
	/// <summary>
	/// Set by trigger contact during the physics step, read and cleared in the next FixedUpdate.
	/// </summary>
	private bool is_slowed_down;
		
	public virtual void Start()
	{
		snail = new TankSnail(this.gameObject, Quaternion.Euler(0, 270, 0));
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
			snail.handle_collision_boot(other);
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
		else if (other.tag == "chewinggum")
		{
			int id_used_by = ((ChewinggumSkill)other.gameObject.transform.parent.GetComponent(typeof(ChewinggumSkill))).id_used_by;
			// Only an unclaimed gum patch (id 0) or one this snail already holds slows it.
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
		if (!is_slowed_down)
		{
			snail.reset_speed();
		}
		snail.update_poison_state();
		snail.UpdateHealthBarPosition();
		is_slowed_down = false;
	}
}
