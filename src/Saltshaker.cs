using UnityEngine;

/// <summary>
/// Lives on the shaker child of the SaltshakerSkill object; the animation calls salt(1) and
/// salt(0), and salt(0) is the moment damage is dealt.
/// </summary>
[System.Serializable]
public class Saltshaker : MonoBehaviour
{
	/* Saltshaker skill consits of a saltshaker, that pours salt on a target place. After that, snail-characters that are in the zone of the salt
	 * are taking damage over time.
	 * This exact saltshaker is responsible for pouring, so it takes care of particle systems and damage that the salt does to snails.
	 */

	public float damage_per_second = 20f; // how much damage does a saltshaker do per second (to a snail if in contact with it)
	public float damage_duration = 5f; // how long does a saltshaker pour, i.e. do damage to snails

	ParticleSystem particle_system; //  particle-system component

	void Start()
	{
		// Sibling index 1 of the parent must hold the salt ParticleSystem.
		particle_system = (ParticleSystem) transform.parent.GetChild(1).GetComponent(typeof(ParticleSystem)); // finds a saltshaker's particle-system
		ParticleSystem.EmissionModule emission = particle_system.emission; //  gets the emission module component
		emission.enabled = false; // and disables it
	}

	public virtual void delete()
	{
		gameObject.SetActive(false); // deletes it, so the saltshaker is no longer visible
		// The 5-second delay lets salt particles already in the air finish before the parent goes
		// away.
		Destroy(transform.parent.gameObject, 5f); // and its whole skill object in 5 seconds. It could be also destroyed now via Destroy(transform.parent.gameObject),
												  //  but if at this moment there is a salt particle-system inflight in the air it will look weird.
	}

	public virtual void salt(int active)
	{
		// activates (active == 1) or disables (active == 0) particle system of the saltshaker, so it pours or stops pouring salt
		if (active == 0)
		{
			ParticleSystem.EmissionModule emission = particle_system.emission;
			emission.enabled = false;
			// Damage is dealt once, when pouring stops, and handed to the parent controller, which
			// owns the target position.
			do_damage();
		}
		else
		{
			ParticleSystem.EmissionModule emission = particle_system.emission;
			emission.enabled = true;
		}
	}

	public virtual void do_damage()
	{
		SaltshakerSkill script = (SaltshakerSkill) transform.parent.gameObject.GetComponent(typeof(SaltshakerSkill));
		script.do_damage(damage_duration, damage_per_second);
	}

	void Update()
	{

	}
}
