// Stands in for the engine's scene and prefab files, which are not written: builds the objects of
// the four scenes (MainMenu, Help, LevelSelection, Game) and of the prefabs that the scripts load
// through Resources, with just the components, children, names, tags, layers and button wiring that
// the scripts look up, and registers them with the stand-in. Blank otherwise: no art.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Scene builders run inside SceneManager.LoadScene after the unkept roots are removed, so each
/// object they make without a parent becomes a live root of the new scene. Prefab builders run
/// inside Resources.Load, which takes the result out of the roots, so only Instantiate copies get
/// Start and Update.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Registration only stores the builders under their scene names and resource paths, so it must
	/// come before the first LoadScene or Resources.Load. Registering a name twice keeps the later
	/// builder.
	/// </summary>
	public static void Register()
	{
		Host.Scene("MainMenu", BuildMainMenu);
		Host.Scene("Help", BuildHelp);
		Host.Scene("LevelSelection", BuildLevelSelection);
		Host.Scene("Game", BuildGame);
		Host.Prefab("Models/prefab_snail_normal", () => Snail<NormalSnailScript>("prefab_snail_normal"));
		Host.Prefab("Models/prefab_snail_tank", () => Snail<TankSnailScript>("prefab_snail_tank"));
		Host.Prefab("Models/prefab_snail_ninja", BuildNinja);
		Host.Prefab("Models/prefab_snail_snailocopter", () => Snail<SnailocopterSnailScript>("prefab_snail_snailocopter"));
		Host.Prefab("Models/prefab_lettuce", BuildLettuce);
		Host.Prefab("Models/prefab_boot", BuildBoot);
		Host.Prefab("Models/prefab_chewinggum", BuildChewinggum);
		Host.Prefab("Models/prefab_gardenhose", BuildGardenhose);
		Host.Prefab("Models/prefab_magnifier", BuildMagnifier);
		Host.Prefab("Models/prefab_saltshaker", BuildSaltshaker);
		Host.Prefab("Models/prefab_sand", BuildSand);
		Host.Prefab("UI/SnailHealthBar", BuildSnailHealthBar);
	}

	// What a player's click does: the button's listeners run while it is interactable.
	public static void Click(string buttonName)
	{
		// Find walks only active objects depth first, so a name repeated within a scene, such as
		// Restart or Main menu, resolves to the first active one. A name with no active match
		// gives null, and GetComponent then throws a NullReferenceException.
		Button button = GameObject.Find(buttonName).GetComponent<Button>();
		if (button.interactable)
			button.onClick.Invoke();
	}

	/// <summary>
	/// new GameObject already adds the object to the live roots. SetParent then moves it under
	/// parent and keeps its world position at the origin, so under a parent at the origin its local
	/// position stays zero.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
	{
		GameObject made = new GameObject(name) { tag = tag };
		if (parent != null)
			made.transform.SetParent(parent.transform);
		return made;
	}

	static GameObject MakeButton(string name, GameObject parent, Action click)
	{
		GameObject button = Make(name, parent);
		button.AddComponent<Button>().onClick.AddListener(click);
		return button;
	}

	static void BuildMainMenu()
	{
		Make("GlobalGameObject", null, "globalgameobject").AddComponent<global_gameobject>();
		GameObject canvas = Make("Canvas");
		MainMenu menu = canvas.AddComponent<MainMenu>();
		MakeButton("Play", canvas, () => menu.LoadScene("LevelSelection"));
		MakeButton("Help", canvas, () => menu.LoadScene("Help"));
		MakeButton("Exit", canvas, menu.Exit);
	}

	static void BuildHelp()
	{
		GameObject canvas = Make("Canvas");
		HelpMenu menu = canvas.AddComponent<HelpMenu>();
		MakeButton("Back", canvas, () => menu.LoadScene("MainMenu"));
	}

	static void BuildLevelSelection()
	{
		GameObject canvas = Make("Canvas");
		LevelSelectionMenu menu = canvas.AddComponent<LevelSelectionMenu>();
		// The menu's fields are set straight after AddComponent. Start runs only in the next
		// Host.Frame, so the script finds them filled when it starts.
		menu.levelInfoTitle = Make("LevelInfoTitle", canvas);
		menu.levelInfoTitle.AddComponent<Text>();
		menu.nextMapButton = MakeButton("NextMap", canvas, menu.NextMap);
		menu.prevMapButton = MakeButton("PrevMap", canvas, menu.PrevMap);
		MakeButton("Play", canvas, () => menu.LoadScene("Game"));
		MakeButton("Back", canvas, () => menu.LoadScene("MainMenu"));
	}

	static void BuildGame()
	{
		// Placed 30 up and 30 back and turned to the origin: the forward vector (0, -30, 30) gives
		// LookAt a pitch of asin(30 / 42.4) = 45 degrees and a yaw of 0.
		GameObject view = Make("Main Camera", null, "MainCamera");
		view.transform.position = new Vector3(0, 30, -30);
		view.transform.LookAt(Vector3.zero);
		view.AddComponent<Camera>();
		view.AddComponent<camera>();
		view.AddComponent<BlurOptimized>().enabled = false;
		Make("EventSystem").AddComponent<EventSystem>();
		GameObject ground = Make("Ground");
		// Physics keeps an object when layerMask & (1 << layer) is not zero. With the ground on
		// layer 8 and snails on layer 9, a mask of 1 << 8 = 256 reaches only boxes like this one.
		ground.layer = 8;
		// A box of height 0 centred on the origin. A downward ray from the camera's height of 30,
		// with |x| and |z| up to 50, enters it at distance 30 and hits at y = 0.
		ground.AddComponent<BoxCollider>().size = new Vector3(100, 0, 100);
		Make("Level").AddComponent<LoadLevel>();

		GameObject canvas = Make("Canvas");
		GameMenu menu = canvas.AddComponent<GameMenu>();
		menu.gameMenuPanel = Make("GameMenuPanel", canvas);
		MakeButton("Resume", menu.gameMenuPanel, () => menu.ShowGameMenu(false));
		MakeButton("Restart", menu.gameMenuPanel, menu.restart);
		MakeButton("Main menu", menu.gameMenuPanel, () => menu.LoadScene("MainMenu"));
		// Both panels are built active so their buttons can be parented, then switched off. Find
		// skips inactive branches, so these Restart and Main menu buttons cannot be clicked by
		// name until a panel is activated again.
		menu.gameMenuPanel.SetActive(false);
		menu.resultPanel = Make("ResultPanel", canvas);
		Make("DefeatMessage", menu.resultPanel).AddComponent<Text>();
		MakeButton("Restart", menu.resultPanel, menu.restart);
		MakeButton("Main menu", menu.resultPanel, () => menu.LoadScene("MainMenu"));
		menu.resultPanel.SetActive(false);

		menu.skillPanel = Make("SkillPanel", canvas);
		string[,] skills = {
			{ "BootButton", "button_boot", "boot" }, { "ChewingGumButton", "button_chewinggum", "chewinggum" },
			{ "GardenHoseButton", "button_gardenhose", "gardenhose" }, { "MagnifierButton", "button_magnifier", "magnifier" },
			{ "SaltShakerButton", "button_saltshaker", "saltshaker" }, { "SandButton", "button_sand", "sand" } };
		for (int i = 0; i < skills.GetLength(0); i++)
		{
			GameObject button = Make(skills[i, 0], menu.skillPanel, skills[i, 1]);
			SkillButton skill = button.AddComponent<SkillButton>();
			skill.type_name = skills[i, 2];
			button.AddComponent<Button>().onClick.AddListener(skill.create);
			// Alpha1 + i gives Alpha1 to Alpha6 in row order, so the boot answers to 1 and the
			// sand to 6.
			button.AddComponent<key_button_trigger>().keycode = KeyCode.Alpha1 + i;
			Make("Shade", button).AddComponent<Image>();
		}

		// Label must stay the first child, because Program reads the lettuce text through
		// GetChild(0) on the object tagged healthbar.
		menu.lettuceHealthBar = Make("LettuceHealthBar", canvas, "healthbar");
		menu.lettuceHealthBar.AddComponent<RectTransform>().sizeDelta = new Vector2(200, 20);
		menu.lettuceHealthBar.AddComponent<HealthBar>();
		Make("Label", menu.lettuceHealthBar).AddComponent<Text>();
		menu.snailHealthbarPanel = Make("SnailHealthBarPanel", canvas);
	}

	/// <summary>
	/// These are the parts every snail prefab shares; only the script T differs. The new()
	/// constraint is the one AddComponent&lt;T&gt; requires.
	/// </summary>
	static GameObject Snail<T>(string name) where T : MonoBehaviour, new()
	{
		GameObject snail = Make(name);
		snail.layer = 9;
		snail.AddComponent<BoxCollider>();
		snail.AddComponent<NavMeshAgent>();
		snail.AddComponent<Animator>();
		snail.AddComponent<get_snail_object>();
		snail.AddComponent<T>();
		return snail;
	}

	static GameObject BuildNinja()
	{
		GameObject ninja = Snail<NinjaSnailScript>("prefab_snail_ninja");
		// Four shared materials in this order. The first read of materials replaces them with
		// copies such as Eye (Instance).
		Make("Body", ninja).AddComponent<SkinnedMeshRenderer>().sharedMaterials =
			new[] { new Material("Eye"), new Material("Blade"), new Material("Handle"), new Material("Shell") };
		return ninja;
	}

	// Map.create scales the lettuce by 400, which makes it about 2 units wide.
	static GameObject BuildLettuce()
	{
		GameObject lettuce = Make("prefab_lettuce", null, "lettuce");
		lettuce.AddComponent<BoxCollider>().size = new Vector3(0.005f, 0.005f, 0.005f);
		return lettuce;
	}

	static GameObject BuildBoot()
	{
		GameObject skill = Make("prefab_boot");
		skill.AddComponent<BootSkill>();
		GameObject boot = Make("Boot", skill, "boot");
		boot.AddComponent<Animator>();
		boot.AddComponent<Boot>();
		boot.AddComponent<BoxCollider>();
		return skill;
	}

	static GameObject BuildChewinggum()
	{
		GameObject skill = Make("prefab_chewinggum");
		skill.AddComponent<ChewinggumSkill>().speed_penalty = 0.1f;
		GameObject gum = Make("Chewinggum", skill, "chewinggum");
		gum.AddComponent<Rigidbody>().isKinematic = true;
		gum.AddComponent<BoxCollider>();
		gum.AddComponent<collision_ground>();
		return skill;
	}

	static GameObject BuildGardenhose()
	{
		// Unlike the boot and chewing gum prefabs, which tag a child, this skill carries its tag
		// and collider on the prefab root, as the sand does.
		GameObject skill = Make("prefab_gardenhose", null, "gardenhose");
		skill.AddComponent<GardenhoseSkill>();
		skill.AddComponent<BoxCollider>();
		return skill;
	}

	static GameObject BuildMagnifier()
	{
		GameObject skill = Make("prefab_magnifier");
		skill.AddComponent<MagnifierSkill>();
		Make("LightBeam", skill, "lightbeam").AddComponent<LineRenderer>();
		return skill;
	}

	static GameObject BuildSaltshaker()
	{
		GameObject skill = Make("prefab_saltshaker");
		skill.AddComponent<SaltshakerSkill>();
		GameObject shaker = Make("Saltshaker", skill);
		shaker.AddComponent<Animator>();
		shaker.AddComponent<Saltshaker>();
		Make("Salt", skill).AddComponent<ParticleSystem>();
		return skill;
	}

	// The mound sits 10 below the skill, which follows the cursor at a height of 10.
	static GameObject BuildSand()
	{
		GameObject skill = Make("prefab_sand", null, "sand");
		skill.AddComponent<SandSkill>();
		skill.AddComponent<BoxCollider>();
		Make("Dust", skill).AddComponent<ParticleSystem>();
		Make("Spade", skill).AddComponent<Animator>();
		// Make has already parented Mound to a root at the origin, so this stores the local
		// position (0, -10, 0). Instantiate copies that local position, keeping the mound 10 below
		// an unscaled, unrotated clone.
		Make("Mound", skill).transform.position = new Vector3(0, -10, 0);
		return skill;
	}

	static GameObject BuildSnailHealthBar()
	{
		GameObject bar = Make("SnailHealthBar");
		Make("Fill", bar).AddComponent<Image>();
		return bar;
	}
}
