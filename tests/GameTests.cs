/*
 * Drives the Game scene through the Play helpers and checks the snails from spawning to reaching
 * the lettuce, along with the lettuce's health bar and the defeat it triggers. Each test first
 * enters the game, either with the spawner running or switched off, and then spawns snails or
 * sends collider messages itself. It then advances frames through Host and reads back positions,
 * speeds, health values, materials and UI text. At the 0.02 s frame step, 50 frames make one
 * second, so a count such as 240 or 260 brackets the five-second switches.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Play
{
	/// <summary>
	/// Reads the private spawn_rate field by reflection, since no public member exposes it. If the
	/// field is renamed, GetField returns null and the GetValue call throws.
	/// </summary>
	static float SpawnRate(LoadLevel level) =>
		(float) typeof(LoadLevel).GetField("spawn_rate", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(level);

	/// <summary>
	/// The lettuce's collider, passed to a snail's OnTriggerEnter so the snail reacts as if it had
	/// reached the lettuce.
	/// </summary>
	static Collider LettuceCollider => (Collider) GameObject.FindWithTag("lettuce").GetComponent(typeof(Collider));

	[Fact]
	public void Snails_of_every_kind_spawn_at_the_spawnpoints_more_often_and_not_while_paused()
	{
		// Seeding makes the spawn sequence repeat, so the loop below meets all four kinds in the
		// same frames on every run.
		Random.InitState(7);
		StartGame(1);
		Map map = Global.mapList[1];
		// After one NextMap, map 1 has slid to the origin and faces +z.
		Near(Vector3.zero, map.m_parent_gameobject.transform.position);
		Near(new Vector3(0, 0, 1), map.m_parent_gameobject.transform.rotation * new Vector3(0, 0, 1));
		LoadLevel level = (LoadLevel) GameObject.Find("Level").GetComponent(typeof(LoadLevel));
		List<Vector3> spawnpoints = Enumerable.Range(0, map.m_spawnpoints.Count).Select(map.get_spawnpoint_location).ToList();
		HashSet<string> kinds = new HashSet<string>();
		// Stops as soon as all four kinds have been seen, or after 5000 frames at most.
		for (int frame = 0; frame < 5000 && kinds.Count < 4; frame++)
		{
			Host.Frame();
			GameObject snail = GameObject.FindWithTag("enemy");
			if (snail == null)
				continue;
			kinds.Add(snail.name);
			Vector3 at = snail.transform.position;
			// Only x and z are compared, because the spawn height depends on the kind.
			Assert.Contains(spawnpoints, p => p.x == at.x && p.z == at.z);
			// The snailocopter starts in the air at 5.5, and every other kind starts at 0.5.
			Assert.Equal(snail.name == "prefab_snail_snailocopter(Clone)" ? 5.5f : 0.5f, at.y);
			// Retagging hides this snail from FindWithTag, so a later frame finds only a newly
			// spawned one.
			snail.tag = "Untagged";
		}
		Assert.Equal(4, kinds.Count);
		float rate = SpawnRate(level);
		// The rate drops as snails keep coming; the test only requires it to be below 20 after
		// this run.
		Assert.True(rate < 20);

		// During 500 paused frames, no new enemy appears and spawn_rate stays exactly where it
		// was.
		Host.Frame();
		Menu.ShowGameMenu(true);
		Host.Frames(500);
		Assert.Null(GameObject.FindWithTag("enemy"));
		Assert.Equal(rate, SpawnRate(level));
	}

	[Fact]
	public void Each_kind_walks_to_the_lettuce_with_its_own_health_and_bar()
	{
		StartQuietGame();
		GameObject panel = GameObject.Find("SnailHealthBarPanel");
		// Each kind is checked for its expected agent speed, which the Animator's Speed float
		// mirrors, and for its starting health.
		foreach ((string kind, float speed, float health) in new[] { ("normal", 1f, 20f), ("tank", 0.5f, 50f), ("ninja", 2f, 20f), ("snailocopter", 3f, 30f) })
		{
			Snail model = Spawn(kind, new Vector3(-4, 0.5f, 2));
			GameObject snail = model.m_gameobject;
			NavMeshAgent agent = (NavMeshAgent) snail.GetComponent(typeof(NavMeshAgent));
			// Every snail heads for the board centre at its own height of 0.5.
			Near(new Vector3(0, 0.5f, 0), agent.destination);
			Assert.Equal(speed, agent.speed);
			Assert.Equal(speed, ((Animator) snail.GetComponent(typeof(Animator))).GetFloat("Speed"));
			Assert.Equal(health, model.health);
			Assert.Same(panel.transform, model.healthbar.transform.parent);
			Image fill = model.healthbar.transform.GetChild(0).GetComponent<Image>();
			Assert.Equal(1, fill.fillAmount);
			// The bar shares the snail's x but sits at height 22 and z 0.
			Near(new Vector3(-4, 22, 0), model.healthbar.transform.position);
			// The boot collider comes from the prefab asset itself, without an instance, and each
			// hit takes off 20 health.
			model.handle_collision_boot((Collider) ((GameObject) Resources.Load("Models/prefab_boot")).transform.GetChild(0).GetComponent(typeof(Collider)));
			// For the tank, 50 becomes 30, so the fill is 30/50 = 0.6. For a normal snail, 20
			// becomes 0, so the fill is 0.
			Near((health - 20) / health, fill.fillAmount);
		}

		GameObject tank = GameObject.Find("prefab_snail_tank(Clone)");
		int bars = panel.transform.childCount;
		// A tank reaching the lettuce costs the lettuce 5 of its 100 health. After one frame, the
		// tank and its bar are both gone.
		tank.SendMessage("OnTriggerEnter", LettuceCollider);
		Host.Frame();
		Assert.Equal("95%", GameObject.FindWithTag("healthbar").transform.GetChild(0).GetComponent<Text>().text);
		Assert.Null(GameObject.Find("prefab_snail_tank(Clone)"));
		Assert.Equal(bars - 1, panel.transform.childCount);
	}

	[Fact]
	public void The_ninja_turns_visible_after_five_seconds()
	{
		StartQuietGame();
		GameObject ninja = Spawn("ninja", new Vector3(4, 0.5f, 0)).m_gameobject;
		// The renderer's material instances, which the ninja changes in place as it turns visible.
		Material[] materials = ((SkinnedMeshRenderer) ninja.GetComponentsInChildren(typeof(SkinnedMeshRenderer))[0]).materials;
		Assert.Equal("Eye (Instance)", materials[0].name);
		// At spawn, the ninja is fully transparent: alpha 0, with the blend, queue and keyword
		// settings below.
		Assert.All(materials, m => Assert.Equal(0, m.color.a));
		Assert.All(materials, m => Assert.Equal(10, m.GetInt("_DstBlend")));
		Assert.All(materials, m => Assert.Equal(3000, m.renderQueue));
		Assert.True(materials[1].IsKeywordEnabled("_ALPHAPREMULTIPLY_ON"));

		// 240 frames make 4.8 s, still before the switch, and 20 more frames make 5.2 s, after it.
		Host.Frames(240);
		Assert.Equal(3000, materials[0].renderQueue);
		Host.Frames(20);
		Assert.All(materials, m => Assert.Equal(0, m.GetInt("_DstBlend")));
		// Once visible, the queue returns to -1 and the blend settings are undone. Each material
		// gets back its own metallic value.
		Assert.All(materials, m => Assert.Equal(-1, m.renderQueue));
		Assert.False(materials[1].IsKeywordEnabled("_ALPHAPREMULTIPLY_ON"));
		Assert.Equal(0.385f, materials[0].GetFloat("_Metallic"));
		Assert.Equal(1f, materials[1].GetFloat("_Metallic"));
		Assert.Equal(0f, materials[3].GetFloat("_Metallic"));
	}

	[Fact]
	public void The_snailocopter_lands_after_five_seconds_and_only_then_can_be_hurt()
	{
		StartQuietGame();
		SnailocopterSnail model = (SnailocopterSnail) Spawn("snailocopter", new Vector3(4, 5.5f, 0));
		GameObject copter = model.m_gameobject;
		GameObject boot = (GameObject) Object.Instantiate(Resources.Load("Models/prefab_boot"));
		GameObject gum = (GameObject) Object.Instantiate(Resources.Load("Models/prefab_chewinggum"));
		// One of each attack: a boot hit, a gum contact, salt, a magnifier burn, then a frame to
		// apply them.
		void Strike()
		{
			copter.SendMessage("OnTriggerEnter", boot.transform.GetChild(0).GetComponent(typeof(Collider)));
			copter.SendMessage("OnTriggerStay", gum.transform.GetChild(0).GetComponent(typeof(Collider)));
			model.handle_collision_salt(5, 20);
			model.handle_collision_magnifier(5);
			Host.Frame();
		}
		Strike();
		// While flying, the strike changes nothing: health stays at 30 and speed at 3.
		Assert.Equal(30, model.health);
		Assert.Equal(3, model.agent.speed);
		Host.Frames(240);
		// At 4.8 s it still hovers at 5.5. By 5.2 s its agent is off while it comes down.
		Assert.Equal(5.5f, copter.transform.position.y);
		Host.Frames(20);
		Assert.False(model.agent.enabled);
		Host.Frames(260);
		// By 10.4 s it is on the ground at 0.5, with the agent back on and Flying false.
		Assert.Equal(0.5f, copter.transform.position.y);
		Assert.Equal(SnailocopterSnail.enum_state.is_on_ground, model.state);
		Assert.True(model.agent.enabled);
		Assert.False(model.anim.GetBool("Flying"));

		Strike();
		// On the ground, the same strike takes health from 30 to between 4 and 5. Speed becomes
		// 0.3, a tenth of 3, the same factor the gum applies in SkillTests.
		Assert.InRange(model.health, 4, 5);
		Near(0.3f, model.agent.speed);
	}

	[Fact]
	public void The_lettuce_bar_shows_the_health_left_and_the_game_is_lost_at_zero()
	{
		StartQuietGame();
		HealthBar bar = (HealthBar) GameObject.FindWithTag("healthbar").GetComponent(typeof(HealthBar));
		Text label = bar.transform.GetChild(0).GetComponent<Text>();
		RectTransform rect = bar.GetComponent<RectTransform>();
		Assert.Equal(100, bar.maxHealth);
		bar.reduce_by(25);
		Assert.Equal("75%", label.text);
		// 75% of the bar's full width gives 150, so the full width is 200.
		Near(150, rect.sizeDelta.x);
		bar.SetHealth(150);
		// A value above maxHealth leaves the label at 75%.
		Assert.Equal("75%", label.text);

		// 150 running frames make 3 s. The 100 paused frames are not counted in the defeat
		// message.
		Host.Frames(150);
		Menu.ShowGameMenu(true);
		Host.Frames(100);
		Menu.ShowGameMenu(false);
		// Negative health shows as 0% with zero width and ends the game. Time stops, the result
		// panel opens and the bar is hidden.
		bar.SetHealth(-5);
		Assert.Equal("0%", label.text);
		Near(0, rect.sizeDelta.x);
		Assert.True(Menu.defeated);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Menu.resultPanel.activeSelf);
		Assert.False(bar.gameObject.activeSelf);
		Assert.Equal("You lost after 3 seconds", GameObject.Find("DefeatMessage").GetComponent<Text>().text);
	}

	[Fact]
	public void The_lettuce_collision_removes_its_object_at_any_contact()
	{
		GameObject piece = new GameObject("Piece");
		piece.AddComponent<snail_lettuce_collision>();
		// Even a null collider counts as contact. The object disappears on the next frame.
		piece.SendMessage("OnTriggerEnter", null);
		Host.Frame();
		Assert.Null(GameObject.Find("Piece"));
	}
}
