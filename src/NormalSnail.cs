using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class NormalSnail : Snail
{
	/* Simple snail type, that is the 1st type of snail-character in the game. It has default functionality, health amount, image, etc. (see Snail.cs for more information)
	 */
	public NormalSnail(GameObject gameobject, Quaternion rotation)
	{
		m_gameobject = gameobject;
		// after_instantiation has already read speed by this point, so the value here is in effect
		// from the start.
		speed = 1;
		health = 20;
		after_instantiation();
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
