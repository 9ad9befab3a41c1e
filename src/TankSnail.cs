/*
 * Builds a slow, tough snail with speed 0.5 and health 50. Salt and magnifier hits always apply.
 */
using System;

[Serializable]
public class TankSnail : Snail
{
	public TankSnail(UnityEngine.GameObject gameobject, UnityEngine.Quaternion rotation)
	{
		m_gameobject = gameobject;
		speed = 0.5f;
		health = 50;
		base.after_instantiation();
	}
	
	public override void handle_collision_magnifier(float damage)
	{
		set_health(health - damage);
	}
	
	public override void handle_collision_salt(float damage_duration, float damage_per_second)
	{
		posion_damage_duration = damage_duration;
		posion_damage_per_second = damage_per_second;
	}
}
