using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Model side of a snail: holds its stats and reaches the scene through m_gameobject, which the
/// controller hands over.
/// </summary>
[System.Serializable]
public class Snail
{
	/* Snail and all other scripts via inheritance are snail-characters.
	 * This is a parent class of all snail characters. It takes care of the very basic things. It is a part of MVC (model)
	 * */
	public GameObject m_gameobject; 	 // "m_" means that variable is global in the class (so not actually a local global variable, but
										 // an object variable (instance is unknown in compile time)
	public Vector3 target_destination; 	 // target destination is where are snail-characters will go to attack the plant
	public float damage; // how much does this exact snail-character do to hit a plant
	public float maxHealth; // maximum amount of health of the current snail-character
	public float health; // current health
	public float speed; // speed
	public NavMeshAgent agent; 	// Unity-defined NavMeshAgent component of a current snail-character's gameObject
	public Animator anim;		// Unity-defined animator component of the current gameObject
	public GameObject healthbar; // gameObject of snail's health bar
	Image healthbar_img; 		// just an image of the health bar gameObject, just a simple Unity's image
	public float healthbarHeight; // how high above the main snail-character's gameObject is healthbar object

	protected float posion_damage_duration; // how long will poison (salt) affect in seconds after snail-character getting hit by it
	protected float posion_damage_per_second; // how much damage will the poison bring in seconds

	public Snail()
	{
		target_destination = new Vector3(0f, 0.5f, 0f);
		damage = 5f;   					// default
		maxHealth = 20f; 				// default
		// Subclass constructors run after this one, so the speed they set replaces this default.
		speed = 1f;	    				// default, but will be overwritten by child classes
		healthbarHeight = 20f;
	}

	public virtual void after_instantiation()
	{
		// when snail's model object is physically created we may access its components like this
		// and do some basic things that snail-characters share
		// but we do not put these actions into constructor, because gameobject is null at moment of construction
		agent = (NavMeshAgent) m_gameobject.GetComponent(typeof(NavMeshAgent));
		anim = (Animator) m_gameobject.GetComponent(typeof(Animator));

		agent.destination = target_destination;
		// Needs speed to be set already, and the subclasses set it before this call.
		change_speed(speed);

		maxHealth = health;
		// The health bar is made as a separate UI object under SnailHealthBarPanel, so destroy has
		// to remove it by hand.
		healthbar = Object.Instantiate(Resources.Load("UI/SnailHealthBar")) as GameObject;
		healthbar.transform.SetParent(GameObject.Find("SnailHealthBarPanel").transform);
		healthbar_img = healthbar.transform.GetChild(0).gameObject.GetComponent<Image>();
	}

	public virtual void UpdateHealthBarPosition()
	{
		// healthbar moving with snail-character
		Vector3 healthbarPos = RectTransformUtility.WorldToScreenPoint(Camera.main, m_gameobject.transform.position);
        // An offset of 20 in screen space places the bar a fixed number of pixels above the snail.
        healthbarPos.y += healthbarHeight;
        healthbar.transform.position = new Vector3(healthbarPos.x, healthbarPos.y, 0f);
	}

	public virtual void handle_collision_lettuce()
	{
		// collision handling when a snail-charachter reaches the target point
		HealthBar healtbar = (HealthBar) GameObject.FindWithTag("healthbar").GetComponent("HealthBar");
		// The damage is cut to an int, so 5.0 takes 5 off the lettuce health.
		healtbar.reduce_by((int)damage);
		destroy();
	}

	public virtual void handle_collision_boot(Collider boot)
	{
		// collision handling when a snail-charachter hits with the boot along the way to the plant at the end
		 set_health(health - (boot.gameObject.GetComponent(typeof(Boot)) as Boot).damage);
	}

	public virtual void handle_collision_chewinggum(Collider chewinggum)
	{
		// collision handling when a snail-charachter hits with a chewinggum along the way to the plant at the end
		change_speed(speed *  (chewinggum.gameObject.transform.parent.gameObject.GetComponent(typeof(ChewinggumSkill)) as ChewinggumSkill).speed_penalty);
	}

	public virtual void handle_collision_salt(float damage_duration, float damage_per_second)
	{
		// collision handling when a snail-charachter gets into contact with salt that was thrown by saltshaker
		// empty implementation
	}

	public virtual void handle_collision_magnifier(float damage)
	{
		// handling when a snail-character is affected by magnifier
		// empty implementation
	}

	public virtual void reset_speed()
	{
		change_speed(speed);
	}

	public virtual void handle_collision_sand(Collider sand)
	{
		change_speed(speed * (sand.gameObject.GetComponent(typeof(SandSkill)) as SandSkill).speed_penalty);
	}

	public virtual void handle_collision_gardenhose(Collider gardenhose)
	{
		// The hose kills on touch whatever the health is.
		set_health(0f);
	}

	public virtual void update_poison_state()
	{
		// if poison has been getting into effect
		if (posion_damage_duration > 0)
		{
			set_health(health - posion_damage_per_second * Time.deltaTime);
			// The poison runs for damage_duration seconds; a fresh salt hit overwrites and does
			// not add to it, so 20 per second over 5 s comes to about 100 in total.
			posion_damage_duration -= Time.deltaTime;
		}
		else
		{
			posion_damage_duration = 0;
			posion_damage_per_second = 0;
		}
	}

	protected virtual void set_health(float new_health)
	{
		health = new_health;
		// destroy can fire more than once while health stays at or below zero.
		if (health <= 0)
		{
			destroy();
		}
		// The fill is health divided by maxHealth, so 10 of 20 shows half; below zero it goes
		// negative and Image clamps it.
		healthbar_img.fillAmount = (health / maxHealth);
	}

	public virtual void destroy()
	{
		Object.Destroy(m_gameobject);

		// healthbar is no longer a child of the snail
		Object.Destroy(healthbar);
	}

	private void change_speed(float new_speed)
	{
		anim.SetFloat("Speed", new_speed);
		agent.speed = new_speed;
	}
}
