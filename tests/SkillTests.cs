/*
 * Tests the skill bar and each skill in a game whose spawner is off, so only the snails a test
 * spawns are on the board. A skill button or number key creates one preview of the skill. A left
 * click over the board places it, unless the pointer is over the UI or on the lettuce, and then
 * starts the button's cooldown. Frame counts at 0.02 s each time the animations, growth, damage
 * over time and the removal of each skill object. Damage and slowing are checked by sending the
 * skill's collider to a spawned snail's trigger methods.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class SkillTests : Play
{
	public SkillTests()
	{
		StartQuietGame();
	}

	// The cursor over the board's point (x, z).
	static void Point(float x, float z) => Input.mousePosition = new Vector3(x, z, 0);

	/// <summary>
	/// Moves the cursor, presses the left button and runs the frame that handles the click.
	/// </summary>
	static void ClickBoard(float x, float z)
	{
		Point(x, z);
		Input.Click(0);
		Host.Frame();
	}

	/// <summary>
	/// Clicks a skill button, lets one frame pass and returns the preview it created, or null if
	/// none was made.
	/// </summary>
	static GameObject Choose(string button, string skill)
	{
		Scenes.Click(button);
		Host.Frame();
		return GameObject.Find("prefab_" + skill + "(Clone)");
	}

	static Collider ColliderOf(GameObject holder) => (Collider) holder.GetComponent(typeof(Collider));

	[Fact]
	public void The_skill_bar_makes_one_preview_and_runs_the_cooldowns()
	{
		// The hose starts its cooldown locked; every other skill is ready.
		Assert.False(Interactable("GardenHoseButton"));
		Assert.True(Interactable("BootButton"));
		GameObject boot = Choose("BootButton", "boot");
		// Clicking the same button again must not add a second boot. With the first one hidden,
		// none is found.
		Scenes.Click("BootButton");
		boot.SetActive(false);
		Assert.Null(GameObject.Find("prefab_boot(Clone)"));
		boot.SetActive(true);

		// Key 2 picks the gum and replaces the boot preview, which takes two frames.
		Input.PressKey(KeyCode.Alpha2);
		Host.Frame();
		Host.Frame();
		Assert.NotNull(GameObject.Find("prefab_chewinggum(Clone)"));
		Assert.Null(GameObject.Find("prefab_boot(Clone)"));
		// Key 3 does nothing while the hose is still cooling down.
		Input.PressKey(KeyCode.Alpha3);
		Host.Frame();
		Assert.Null(GameObject.Find("prefab_gardenhose(Clone)"));
		Choose("MagnifierButton", "magnifier");
		// Choosing the magnifier removes the gum preview. The magnifier stays after the salt
		// shaker is chosen, because it acts at once.
		Assert.Null(GameObject.Find("prefab_chewinggum(Clone)"));
		Assert.NotNull(Choose("SaltShakerButton", "saltshaker"));
		Assert.NotNull(GameObject.Find("prefab_magnifier(Clone)"));

		Image shade = GameObject.Find("MagnifierButton").transform.GetChild(0).GetComponent<Image>();
		// About 2.5 s into the magnifier's cooldown, its shade is half full. After about 5 s, both
		// it and the hose are ready again and the shade is hidden.
		Host.Frames(123);
		Assert.False(Interactable("MagnifierButton"));
		Near(0.5f, shade.fillAmount);
		Host.Frames(130);
		Assert.True(Interactable("MagnifierButton") && Interactable("GardenHoseButton"));
		Assert.False(shade.gameObject.activeSelf);

		SkillButton button = (SkillButton) GameObject.Find("SandButton").GetComponent(typeof(SkillButton));
		// Hovering a skill button marks the pointer as over the UI, and leaving it clears the
		// mark.
		button.OnPointerEnter(null);
		Assert.True(Global.is_mouse_over_ui);
		button.OnPointerExit(null);
		Assert.False(Global.is_mouse_over_ui);
	}

	[Fact]
	public void A_click_over_the_ui_or_on_the_lettuce_places_nothing()
	{
		foreach ((string button, string skill) in new[] { ("BootButton", "boot"), ("ChewingGumButton", "chewinggum"), ("SaltShakerButton", "saltshaker"), ("SandButton", "sand") })
		{
			GameObject preview = Choose(button, skill);
			// A click with the pointer over the UI, or one on the lettuce at (0, 0), places
			// nothing. The button stays ready and the preview stays in place.
			EventSystem.current.pointerOverGameObject = true;
			ClickBoard(4, 2);
			EventSystem.current.pointerOverGameObject = false;
			ClickBoard(0, 0);
			Assert.True(Interactable(button));
			Assert.NotNull(GameObject.Find(preview.name));
		}
	}

	[Fact]
	public void The_boot_follows_the_cursor_stamps_and_hurts_a_snail()
	{
		Point(2, 2);
		GameObject skill = Choose("BootButton", "boot");
		// The boot preview follows the cursor at a height of 0.5.
		Near(new Vector3(2, 0.5f, 2), skill.transform.position);
		GameObject boot = skill.transform.GetChild(0).gameObject;
		ClickBoard(-2, 2);
		Assert.True(((Animator) boot.GetComponent(typeof(Animator))).GetBool("Stamping"));
		Assert.False(Interactable("BootButton"));
		Point(4, -4);
		Host.Frame();
		// Once stamping, it stays where it was clicked even as the cursor moves.
		Near(new Vector3(-2, 0.5f, 2), skill.transform.position);

		Snail tank = Spawn("tank", new Vector3(-2, 0.5f, 4));
		tank.m_gameobject.SendMessage("OnTriggerEnter", ColliderOf(boot));
		// A boot hit takes the tank from 50 to 30.
		Assert.Equal(30, tank.health);
		// The hit_ground event enables the boot's collider for a few frames: it is still on after
		// 4 and off after 6.
		boot.SendMessage("hit_ground");
		Host.Frames(4);
		Assert.True(ColliderOf(boot).enabled);
		Host.Frames(2);
		Assert.False(ColliderOf(boot).enabled);
		boot.SendMessage("Delete");
		Host.Frame();
		Assert.Null(GameObject.Find("prefab_boot(Clone)"));
	}

	[Fact]
	public void The_gum_drops_sticks_to_the_board_and_holds_the_first_snail()
	{
		Point(2, -2);
		GameObject skill = Choose("ChewingGumButton", "chewinggum");
		// The gum preview hangs 30 high above the cursor. A click drops it by making its body
		// non-kinematic.
		Near(new Vector3(2, 30, -2), skill.transform.position);
		GameObject gum = skill.transform.GetChild(0).gameObject;
		Rigidbody body = (Rigidbody) gum.GetComponent(typeof(Rigidbody));
		ClickBoard(2, 2);
		Assert.False(body.isKinematic);
		Assert.False(Interactable("ChewingGumButton"));

		gum.transform.position = new Vector3(2, 1.2f, 2);
		// The object named Ground does not stop the gum; an environment-tagged object does,
		// leaving it kinematic at a height of 0.6.
		gum.SendMessage("OnTriggerEnter", ColliderOf(GameObject.Find("Ground")));
		Assert.False(body.isKinematic);
		gum.SendMessage("OnTriggerEnter", ColliderOf(GameObject.FindWithTag("environment")));
		Near(0.6f, gum.transform.position.y);
		Assert.True(body.isKinematic);

		Snail first = Spawn("normal", new Vector3(2, 0.5f, 2));
		Snail second = Spawn("tank", new Vector3(2, 0.5f, 2));
		first.m_gameobject.SendMessage("OnTriggerStay", ColliderOf(gum));
		second.m_gameobject.SendMessage("OnTriggerStay", ColliderOf(gum));
		Host.Frame();
		// Only the first snail in the gum is held, at a tenth of its speed, while the tank keeps
		// 0.5.
		Near(0.1f, first.agent.speed);
		Near(0.5f, second.agent.speed);
		Host.Frame();
		// Without a fresh OnTriggerStay, the normal snail is back to full speed one frame later.
		Near(1f, first.agent.speed);

		Host.Frames(500);
		// The gum is gone within 10 s.
		Assert.Null(GameObject.Find("prefab_chewinggum(Clone)"));
	}

	[Fact]
	public void The_garden_hose_grows_sinks_and_kills_what_it_touches()
	{
		// Waits out the hose's cooldown from the start of the game.
		Host.Frames(250);
		GameObject hose = Choose("GardenHoseButton", "gardenhose");
		Assert.False(Interactable("GardenHoseButton"));
		Host.Frames(74);
		// After 74 frames it has half its final width and is rising. After 152 frames it reaches
		// 0.57 near a height of 1, then it sinks back toward 0.5.
		Near(0.75f, hose.transform.position.y);
		Near(0.285f, hose.transform.localScale.x);
		Host.Frames(78);
		Near(0.57f, hose.transform.localScale.x);
		Assert.InRange(hose.transform.position.y, 0.94f, 1f);
		Host.Frames(25);
		Assert.InRange(hose.transform.position.y, 0.44f, 0.5f);

		Snail tank = Spawn("tank", new Vector3(0, 0.5f, 4));
		// Touching the hose kills even a full-health tank in one frame.
		tank.m_gameobject.SendMessage("OnTriggerEnter", ColliderOf(hose));
		Host.Frame();
		Assert.Null(GameObject.Find("prefab_snail_tank(Clone)"));
		Host.Frames(25);
		Assert.Null(GameObject.Find("prefab_gardenhose(Clone)"));
	}

	[Fact]
	public void The_magnifier_burns_the_snail_under_the_cursor()
	{
		Snail tank = Spawn("tank", new Vector3(-4, 0.5f, 0));
		Point(3, -1);
		GameObject magnifier = Choose("MagnifierButton", "magnifier");
		LineRenderer beam = (LineRenderer) magnifier.transform.GetChild(0).GetComponent(typeof(LineRenderer));
		// The beam ends on the ground under the cursor.
		Near(new Vector3(3, 0, -1), beam.GetPosition(1));
		Assert.False(Interactable("MagnifierButton"));
		Assert.Equal(50, tank.health);
		Point(-4, 0);
		Host.Frames(50);
		Near(new Vector3(-4, 0, 0), beam.GetPosition(1));
		// In one second under the beam, the tank loses about 20 health.
		Assert.InRange(tank.health, 29.5f, 30.5f);
		Host.Frames(200);
		// The magnifier is removed within 5 s.
		Assert.Null(GameObject.Find("prefab_magnifier(Clone)"));
	}

	[Fact]
	public void The_salt_shaker_poisons_the_snails_near_its_target()
	{
		Snail near = Spawn("tank", new Vector3(2, 0.5f, 4));
		Snail far = Spawn("normal", new Vector3(-4, 0.5f, -4));
		Point(4, 4);
		GameObject skill = Choose("SaltShakerButton", "saltshaker");
		// The shaker preview hangs 10 high above the cursor.
		Near(new Vector3(4, 10, 4), skill.transform.position);
		ClickBoard(2, 2);
		GameObject shaker = skill.transform.GetChild(0).gameObject;
		Assert.True(((Animator) shaker.GetComponent(typeof(Animator))).GetBool("Shaking"));
		Assert.False(Interactable("SaltShakerButton"));
		ParticleSystem salt = (ParticleSystem) skill.transform.GetChild(1).GetComponent(typeof(ParticleSystem));
		// The salt event turns the particle emission on with 1 and off with 0.
		shaker.SendMessage("salt", 1);
		Assert.True(salt.emission.enabled);
		shaker.SendMessage("salt", 0);
		Assert.False(salt.emission.enabled);
		Host.Frames(50);
		// Over one second, the tank 2 away from the target loses about 20 health. The snail far
		// away keeps its 20.
		Assert.InRange(near.health, 29.5f, 30.5f);
		Assert.Equal(20, far.health);
		Host.Frames(80);
		Assert.Null(GameObject.Find("prefab_snail_tank(Clone)"));

		shaker.SendMessage("delete");
		// The delete event hides the shaker at once. The whole skill object is destroyed between
		// 4.8 s and 5.1 s.
		Assert.False(shaker.activeSelf);
		Host.Frames(240);
		Assert.NotNull(GameObject.Find("prefab_saltshaker(Clone)"));
		Host.Frames(15);
		Assert.Null(GameObject.Find("prefab_saltshaker(Clone)"));
	}

	[Fact]
	public void The_sand_is_thrown_rises_and_slows_the_snails_in_it()
	{
		GameObject skill = Choose("SandButton", "sand");
		GameObject mound = skill.transform.GetChild(2).gameObject;
		ParticleSystem dust = (ParticleSystem) skill.transform.GetChild(0).GetComponent(typeof(ParticleSystem));
		// Before the throw, the mound is hidden and the collider is off. The click enables both
		// and lifts the skill 10 above the target.
		Assert.False(mound.activeSelf || ColliderOf(skill).enabled);
		ClickBoard(-2, 2);
		Near(new Vector3(-2, 10, 2), skill.transform.position);
		Assert.True(((Animator) skill.transform.GetChild(1).GetComponent(typeof(Animator))).GetBool("ThrowSand"));
		Assert.True(mound.activeSelf && ColliderOf(skill).enabled);
		Assert.False(Interactable("SandButton"));
		Host.Frames(75);
		Assert.True(dust.emission.enabled);
		// At 1.5 s the dust still flies and the mound is a quarter of a unit high. By 2.2 s the
		// dust has stopped and the mound stands at 0.5.
		Assert.InRange(mound.transform.position.y, 0.24f, 0.27f);
		Host.Frames(35);
		Assert.False(dust.emission.enabled);
		Near(0.5f, mound.transform.position.y);

		Snail snail = Spawn("normal", new Vector3(-2, 0.5f, 2));
		snail.m_gameobject.SendMessage("OnTriggerStay", ColliderOf(skill));
		Host.Frame();
		// A normal snail in the sand slows from 1 to 0.3. The sand is gone within 8 s.
		Near(0.3f, snail.agent.speed);
		Host.Frames(400);
		Assert.Null(GameObject.Find("prefab_sand(Clone)"));
	}
}
