using UnityEngine;

/// <summary>
/// Grows for lifetime seconds, then snaps to final_scale at y = 1 and sinks for time_decreasing
/// seconds before it is destroyed.
/// </summary>
[System.Serializable]
public class GardenhoseSkill : MonoBehaviour
{
	/* Gardenhose skill consists of gargantull gardenhose growing from the bottom of the screen.
	 * The goal is to make it hit snails */

	private Vector3 target = new Vector3(); // target point of the gardenhose
	private float lifetime = 3f; // time in seconds that tells how much time will pass from the moment of instantitation of the gardenhose
								// until the gardenhose starts going down
	private float starttime; // mark of the time of instantiation of the gardenhose
	private float final_scale = 0.57f; // what local scale will be reached by the gardenhose when it will be deleted

	private bool is_decreasing = false; // pinpoints if the gardenhose is going down and thus getting deleted
	private float time_decreasing = 1f; // time in seconds that tells how much time will pass from the moment gardenhose starts going down (deleted)
										// until it's full deletion

	void Start()
	{
		// positions and scales gardenhose
		transform.position = new Vector3(0f, 0.5f,0f);
		transform.localScale = new Vector3(0f, 0f, 0f);
		// starttime is reset when sinking begins, so one field times both the growing and the
		// sinking phase.
		starttime = Time.time;
		GameObject.Find("GardenHoseButton").GetComponent<SkillButton>().is_selected = false;//so the impacts of raycasts that hit GardenhoseSkill will work
		GameObject.FindWithTag("button_gardenhose").GetComponent<SkillButton>().StartCooldown();
	}

	public virtual bool is_activated()
	{
		return true; // in the case that gardenhose is activated (instantiated) it is already "used"
	}

	void Update()
	{
		// as gardenhose is going down, just lower the gardenhose and wait to destroy it
		if (is_decreasing){
			// if it's time to detroy
			if (Time.time - starttime > time_decreasing){
				Destroy(gameObject);
				GameObject.Find("GardenHoseButton").GetComponent<SkillButton>().is_selected = false;//so the impacts of raycasts that hit GardenhoseSkill will work
			}
			// if it's not time to destroy yet, keep lowering
			else{
				// Sinks at 1 / time_decreasing units per second, which is 1 unit over the 1-second
				// sinking phase.
				float new_y = transform.position.y - 1f / time_decreasing * Time.deltaTime;
				Vector3 new_pos = transform.position;
				new_pos.y = new_y;
				transform.position = new_pos;
			}
		}

		// is gardenhose ready to go down?
		else if(Time.time- starttime > lifetime){
			// Snapping to y = 1 and final_scale here removes whatever frame-rate drift the growing
			// phase built up.
			float new_y = 1;
			Vector3 new_pos = transform.position;
			new_pos.y = new_y;
			transform.position = new_pos;

			transform.localScale = new Vector3(final_scale, final_scale, final_scale); // gardenhose gets its final scale

			is_decreasing = true;
			starttime = Time.time;
		}
		// if gardenhose still has to grow
		else{
			// Rises at 0.5 / lifetime per second, so from 0.5 it reaches about 1.0 after 3
			// seconds, matching the snap above.
			float new_y = transform.position.y + 1f/2f / lifetime * Time.deltaTime;
			Vector3 new_pos = transform.position;
			new_pos.y = new_y;
			transform.position = new_pos;

			// Scale grows linearly from zero to about final_scale (0.57) over lifetime seconds.
			transform.localScale += new Vector3(final_scale / lifetime, final_scale / lifetime, final_scale / lifetime) * Time.deltaTime;
		}
	}
}
