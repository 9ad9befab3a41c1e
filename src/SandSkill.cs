using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Follows the cursor until a click; after that the spade animates, sand particles play from second
/// 1 to 2, and the mound rises to y = 0.5 before everything is destroyed after lifetime_sand.
/// </summary>
[System.Serializable]
public class SandSkill : MonoBehaviour
{
	/* Sand skill consits of a mount of sand, that is spreading from the spot that the mouse was pointing at on the moment of clicking.
	 * Snail-characters that are in contact with the sand will loose their speed, i.e. their movement will be slowed down.
	 */

	public float lifetime_sand = 10f; // lifetime of sand in the game world
	/// <summary>
	/// Used as a multiplier, so a snail in sand moves at 0.3 times its base speed.
	/// </summary>
	public float speed_penalty = 0.3f; // how much speed do snails lose if they are in the sand

	private Animator anim; // animator component

	private bool is_spreading = false; // stands for determining if a skill is set
	private Vector3 target = new Vector3(); // cursor's position in the world

	private float duration_spread = 2f; // amount of time that sand will be pourred (from the moment of sand instantiation)
	private float spread_start; // mark of the start of pouring the sand

	private ParticleSystem particle_system; // the sand flying in the air particle system component
	private GameObject spade; // spade object that will carry the sand and drop it where the user pointed (on the ground)
	private GameObject sand; // actual mount of sand that will be droped on the ground by the spade

	void Start()
	{
		// going where the user is pointing with a mouse
		RaycastHit hit = new RaycastHit();
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		int layerMask = 1 << 8; // layer 8 is the plane
		if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask) && !is_spreading)
		{
			Vector3 new_pos = hit.point;
			transform.position = new Vector3(new_pos.x, 10f, new_pos.z);
		}

		// positioning and scaling the sand mount
		particle_system = (ParticleSystem) transform.GetChild(0).GetComponent(typeof(ParticleSystem));
		ParticleSystem.EmissionModule emission = particle_system.emission;
		emission.enabled = false;
		spade = transform.GetChild(1).gameObject;
		sand = transform.GetChild(2).gameObject;
		sand.SetActive(false);
		((BoxCollider) GetComponent(typeof(BoxCollider))).enabled = false;
		anim = (Animator) spade.GetComponentsInChildren(typeof (Animator))[0];
	}

	public virtual bool is_activated()
	{
		return is_spreading; // if the sand is pourring from the spade it means that is has been already activated
	}

	void Update()
	{
		/*	if player didn't select to use sand and if the sand hasn't been used yet (not pourring)
			hide it and check position continuously (sand will only appear when player gets hold of the mouse */
		RaycastHit hit = new RaycastHit();
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		int layerMask = 1 << 8; // layer 8 is the plane

		// following mouse
		if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask) && !is_spreading && Time.timeScale != 0)
		{
			// not a child GameObject
			Vector3 new_pos = hit.point;
			transform.position = new Vector3(new_pos.x, 10f, new_pos.z);
			target = transform.position;

			// using skill
			if(Physics.Raycast(ray, out hit, Mathf.Infinity, ~layerMask) && Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject() && hit.collider.tag != "lettuce")
			{
				GameObject.Find("SandButton").GetComponent<SkillButton>().is_selected = false; // so the impacts of raycasts that hit SandSkill will work
				GameObject.FindWithTag("button_sand").GetComponent<SkillButton>().StartCooldown();
				spread_start = Time.time;
				is_spreading = true;
				anim.SetTrigger("ThrowSand");
				Destroy(gameObject, lifetime_sand);
				// The spade gets its own timed Destroy as well, the same lifetime as the skill
				// object.
				Destroy(spade, lifetime_sand);
				sand.SetActive(true);
				((BoxCollider) GetComponent(typeof(BoxCollider))).enabled = true;
			}
		}

		// handles sand mount scaling and pourring
		if (is_spreading)
		{
			// After duration_spread seconds the particles stop and the mound is pinned at y = 0.5,
			// which removes any rounding drift.
			if (Time.time - spread_start > duration_spread)
			{
				ParticleSystem.EmissionModule emission = particle_system.emission;
				emission.enabled = false;
				float new_y = 0.5f;
				Vector3 new_pos = sand.transform.position;
				new_pos.y = new_y;
				sand.transform.position = new_pos;
			}
			else
			if(Time.time - spread_start > 1)
			{
				ParticleSystem.EmissionModule emission = particle_system.emission;
				emission.enabled = true;

				// Between second 1 and duration_spread the mound rises at 0.5 / (2 - 1) = 0.5
				// units per second.
				float new_y = sand.transform.position.y + 0.5f/(duration_spread-1) * Time.deltaTime;
				Vector3 new_pos = sand.transform.position;
				new_pos.y = new_y;
				sand.transform.position = new_pos;
			}
		}
	}
}
