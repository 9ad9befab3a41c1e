using UnityEngine;

/// <summary>
/// Lasts lifetime seconds from Start; each frame it aims the beam at the ground under the cursor
/// and damages any snail the unmasked ray hits.
/// </summary>
[System.Serializable]
public class MagnifierSkill : MonoBehaviour
{
	/* Magnifier skill consists of lasering snail-characters on where the mouse points and making damage to them.
	 */

	public float damage_per_second = 20f; // damage done per each second of lasering a snail
	private float lifetime = 5f; // determines how much time functionality of magnifier lasts in seconds

	private Vector3 target = new Vector3(); // place, where the user is pointing with mouse and what will be lasered

	private LineRenderer line_renderer; // laser effect object
	private float starttime; //  marks start time of MagnifierSkill creation

	void Start()
	{
		// sets the start of the laser effect and puts magnifier in starting point
		line_renderer = (LineRenderer) GameObject.FindWithTag("lightbeam").GetComponent("LineRenderer");
		// The beam's start is taken from the spawn position before the magnifier is moved to its
		// fixed spot at (-30, 10, 0).
		line_renderer.SetPosition(0, transform.position);
		transform.position = new Vector3(-30f, 10f, 0f);

		// detects target position with mouse
		RaycastHit hit = new RaycastHit();
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		int layerMask = 1 << 8; // layer 8 is the plane
		if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask))
		{
			target = hit.point;
			transform.LookAt(target);
		}
		starttime = Time.time;

		GameObject.Find("MagnifierButton").GetComponent<SkillButton>().is_selected = false;//so the impacts of raycasts that hit MagnifierSkill will work
		GameObject.FindWithTag("button_magnifier").GetComponent<SkillButton>().StartCooldown();
	}

	public virtual bool is_activated()
	{
		return true; // in the case that magnifier is instantiated it has already been used
	}

	void Update()
	{
		// if magnifier was used for a while, delete it
		if (Time.time - starttime >= lifetime){
			// Destroy only takes effect at the end of the frame, so the rest of this Update still
			// runs once more.
			Destroy(gameObject);
			GameObject.Find("MagnifierButton").GetComponent<SkillButton>().is_selected = false; //so the impacts of raycasts that hit MagnifierSkill will work
		}

		// detects target position and sets lasering on if a snail is there
		RaycastHit hit = new RaycastHit();
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		int layerMask = 1 << 8; // layer 8 is the plane
		if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask) && Time.timeScale != 0)
		{
			target = hit.point;
			transform.LookAt(target);
			line_renderer.SetPosition(1, target);

			// detecting snail and making damage
			if (Physics.Raycast(ray, out hit))
				if (hit.collider.tag == "enemy") do_damage(hit.collider);
		}
	}

	public virtual void do_damage(Collider collider)
	{
		// calculates amount of time lasered and does amount of damage based on info from another script
		get_snail_object get_snail = collider.GetComponent("get_snail_object") as get_snail_object;
		Snail snail = get_snail.snail as Snail;
		// Damage is scaled by the frame time: at 20 per second and 0.02 s per frame each frame
		// deals 0.4.
		snail.handle_collision_magnifier(damage_per_second * Time.deltaTime);
	}
}
