/*
 * Gives the flying snail its own behaviour: it flies for a fixed time after spawning, then sinks
 * to the ground and walks on. Until it lands, salt and magnifier hits do nothing. Its script calls
 * land() every physics step, and the state it sets decides which hits count. Speed and health are
 * set here before base.after_instantiation() runs.
 */
using System;
using UnityEngine;

[Serializable]
public class SnailocopterSnail : Snail
{
	[Serializable]
	public enum enum_state
	{
		is_flying,
		is_landing,
		is_on_ground,
	}
	
	/// <summary>
	/// Goes from is_flying through is_landing to is_on_ground and never goes back.
	/// </summary>
	public enum_state state;
	private float time_spawn;
	/// <summary>
	/// Seconds of flight after spawning before the descent starts.
	/// </summary>
	private int time_flying;
	
	public SnailocopterSnail(GameObject gameobject, Quaternion rotation)
	{
		state = enum_state.is_flying;
		time_spawn = Time.time;
		time_flying = 5;
		m_gameobject = gameobject;
		speed = 3;
		health = 30;
		base.after_instantiation();
	}
	
	public virtual void land()
	{
		// Nothing happens until time_flying seconds have passed. Once the snail is on the ground,
		// the method does nothing.
		if (Time.time - time_spawn > time_flying && state != enum_state.is_on_ground)
		{
			if (this.m_gameobject.transform.position.y > 0.5f)
			{
				// The agent is turned off on the first descending step only, so it can't move the
				// body while the height is changed by hand.
				if (state == enum_state.is_flying)
				{
					this.agent.enabled = false;
					state = enum_state.is_landing;
				}
				// Sinks 1 unit per second. A snail at y = 3.5 reaches 0.5 about 3 seconds after
				// the 5-second mark.
				this.m_gameobject.transform.position = new Vector3(this.m_gameobject.transform.position.x, this.m_gameobject.transform.position.y - 1 * Time.deltaTime, this.m_gameobject.transform.position.z);
			}
			else
			{
				this.anim.SetBool("Flying", false);
				// On touchdown the agent is turned back on at speed 1 and sent toward the origin.
				// The height is then set to exactly 0.5, because the last step may have gone below
				// it.
				this.agent.enabled = true;
				this.agent.speed = 1;
				this.agent.SetDestination(new Vector3(0, 0.2f, 0));
				state = enum_state.is_on_ground;
				this.m_gameobject.transform.position = new Vector3(this.m_gameobject.transform.position.x, 0.5f, this.m_gameobject.transform.position.z);
			}
		}
	}
	
	public override void handle_collision_salt(float damage_duration, float damage_per_second)
	{
		// Salt poisons only a snail that has landed. Hits taken while flying or landing are
		// dropped.
		if (state == enum_state.is_on_ground)
		{
			posion_damage_duration = damage_duration;
			posion_damage_per_second = damage_per_second;
		}
	}
	
	public override void handle_collision_magnifier(float damage)
	{
		if (state == enum_state.is_on_ground)
		{
			set_health(health - damage);
		}
	}
}
