// The start's example does the engine's part: it builds in code the objects that MainController.Awake
// and Ship.Awake look up, and the prefabs, then wakes the scene and runs its first frame.
using System.Linq;
using System.Text;
using UnityEngine;

public static class Scene
{
	/// <summary>
	/// Nothing built here gets Awake until Engine.Wake near the end, because Reset clears the
	/// engine's awake flag. Every field set below is therefore in place before any Awake reads it.
	/// </summary>
	public static void Build(int seed)
	{
		// Destroys the roots of any earlier scene and zeroes time, frame count, pending invokes,
		// coroutines and contacts, so Build can run again from a clean loop.
		Engine.Reset();
		// Seeding Random makes a run repeatable: Program prints the seed, and --seed replays it.
		Random.InitState(seed);

		GameObject root = new GameObject("MainController");
		// AudioManager.Awake reads this source through its audio property and hands it to
		// MainController as the music source, so the source has to sit on this same root object.
		AudioSource music = root.AddComponent<AudioSource>();
		music.clip = Clip("music");
		music.loop = true;
		AudioManager audioManager = root.AddComponent<AudioManager>();
		audioManager.energy = Clip("energy");
		audioManager.item = Clip("item");
		audioManager.collide = Clip("collide");
		MainController mc = root.AddComponent<MainController>();

		GameObject obj = Node(root, "OBJ");
		GameObject ship = Sprite(obj, "shipSprite", "ship", 1);
		ship.transform.localPosition = new Vector3(0, Ship.SHIP_Y, 0);
		ship.AddComponent<tk2dSpriteAnimator>();
		ship.AddComponent<Ship>();
		// Contacts compare circle pairs by their summed radii. The ship's 0.4 and a waste's 0.3
		// meet when their centres come closer than 0.7.
		ship.AddComponent<CircleCollider2D>().radius = 0.4f;
		GameObject crash = Sprite(obj, "crashSprite", "crash", 1.5f);
		crash.AddComponent<tk2dSpriteAnimator>();
		// The crash sprite starts hidden, and Show reports "crash playing" only while it is
		// active.
		crash.SetActive(false);
		Sprite(obj, "fx", "fx", 1.5f).AddComponent<tk2dSpriteAnimator>();
		GameObject blackhole = Sprite(obj, "blackholeInst", "blackhole", 1.2f);
		blackhole.AddComponent<Blackhole>();
		GameObject wormhole = Sprite(obj, "wormholeInst", "wormhole", 2);
		wormhole.AddComponent<tk2dSpriteAnimator>();
		wormhole.AddComponent<Wormhole>();
		// The blackhole and wormhole are single scene objects handed to MainController, unlike the
		// prefabs below, which only wake as clones.
		mc.blackholeInst = blackhole;
		mc.wormholeInst = wormhole;

		GameObject igui = Node(root, "IGUI");
		Text(igui, "scoreValue");
		Sprite(igui, "maxSprite", "max");
		Button(igui, "pauseButton", "OnPauseButton");
		GameObject pause = Node(igui, "PAUSE");
		Button(pause, "resumeButton", "OnResumeButton");
		Button(pause, "menuButton", "OnMenuButton");

		GameObject result = Node(root, "RESULT");
		Button(result, "gpButton", "OnGoogleLoginButton");
		Button(result, "achButton", "OnAchievementButton");
		Button(result, "leaderButton", "OnLeaderboardButton");
		Button(result, "noAdsButton", "OnRemoveAds");
		GameObject main = Node(result, "RESULT_MAIN");
		Text(main, "distanceValue");
		Text(main, "maxDistanceValue");
		Text(main, "starValue");
		Sprite(main, "newScore", "new_score");
		Sprite(main, "rankSprite", "rank_00");
		Button(main, "playButton", "OnPlayButton");
		Button(main, "optionButton", "OnOptionButton");
		Button(main, "iagButton", "OnIAG");
		Button(main, "creviceButton", "OnCrevice");
		Button(main, "fbButton", "OnFbButton");
		GameObject option = Node(result, "OPTION");
		Toggle(option, "vibrate_on", "OnVibrateButton");
		Toggle(option, "sound_on", "OnSoundButton");
		Button(option, "creditButton", "OnCreditButton");
		Button(option, "backButton", "OnOptionBackButton");
		GameObject credit = Node(result, "CREDIT");
		Text(credit, "creditText").text = "made by the developers";
		Button(credit, "backButton", "OnCreditBackButton");
		GameObject exit = Node(result, "EXIT");
		Text(exit, "exitText").text = "Quit the game?";
		Button(exit, "yesButton", "OnExitYesButton");
		Button(exit, "noButton", "OnExitNoButton");

		// Each prefab is a root object taken out of the engine's root list, so it never wakes or
		// updates itself.
		mc.planetInst = Prefab("planetInst", "planet0", 2);
		mc.planetInst.AddComponent<Planet>();
		mc.itemInst = Prefab("itemInst", "ITEM_ENERGY", 0.5f);
		mc.itemInst.AddComponent<tk2dSpriteAnimator>();
		mc.itemInst.AddComponent<Item>();
		mc.firestarInst = Prefab("firestarInst", "firestar", 0.8f);
		mc.firestarInst.AddComponent<FireStar>();
		mc.wasteInst = Prefab("wasteInst", "waste_00", 0.6f);
		mc.wasteInst.tag = "Waste";
		mc.wasteInst.AddComponent<Waste>();
		mc.wasteInst.AddComponent<CircleCollider2D>().radius = 0.3f;
		mc.beamInst = Prefab("beamInst", "wormhole_fx_00", 0.2f);
		mc.tutorialPanelPrefab = Prefab("TUTORIAL", "tutorial", 8);
		Text(mc.tutorialPanelPrefab, "tutorialText").text = "Tap to start. Each tap turns the ship.";

		// AndroidHub sits on its own root object, outside the MainController tree that Show lists.
		new GameObject("AndroidHub").AddComponent<AndroidHub>();

		// Wakes each active object tree: first the components of an object in list order, then its
		// children depth-first. Inactive objects such as crashSprite are skipped here.
		Engine.Wake();
		music.Play();
		// One first frame sends Start and then Update to each woken behaviour before the first
		// command is read.
		Engine.Step(Terminal.FRAME);
	}

	// Every active object of the screen, with its text, sprite and button message, then the play field.
	public static string Show()
	{
		MainController mc = MainController.Instance;
		StringBuilder sb = new StringBuilder();
		// Only the root's children are described, so the root's own components and other roots
		// such as AndroidHub are left out.
		foreach (Transform child in mc.transform) Describe(child.gameObject, 0, sb);
		GameObject obj = mc.transform.Find("OBJ").gameObject;
		if (!obj.activeSelf) return sb.ToString();
		Ship ship = Ship.Instance;
		sb.Append("field: ship");
		// An inactive ship is shown as waiting. An active one gets its position, state, animation
		// clip and any magnet, shield or crash flags.
		if (!ship.gameObject.activeSelf) sb.Append(" waiting");
		else sb.AppendFormat(" {0} {1}, {2}{3}{4}{5}", ship.transform.localPosition, ship.IsDead() ? "crashed, tumbling" : ship.IsShipChange() ? "hit, blinking" : "flying",
			ship.GetComponent<tk2dSpriteAnimator>().CurrentClip.name, mc.IsMagnetMode() ? ", magnet" : "", mc.IsShieldMode() ? ", shield" : "",
			obj.transform.Find("crashSprite").gameObject.activeSelf ? ", crash playing" : "");
		sb.Append(" | items " + mc.items.Count(i => i.gameObject.activeSelf));
		Out(sb, "planets", mc.planets);
		Out(sb, "fire stars", mc.firestars);
		Out(sb, "waste", mc.wastes);
		// Wrapping the single blackhole and wormhole in arrays lets Out drop them when they are
		// inactive.
		Out(sb, "blackhole", new[] { mc.blackhole });
		Out(sb, "wormhole", new[] { mc.wormhole });
		return sb.AppendLine().ToString();
	}

	/// <summary>
	/// Appends " | label" and the positions of the active objects only; with none active, nothing
	/// is appended.
	/// </summary>
	static void Out(StringBuilder sb, string label, Component[] objects)
	{
		Component[] active = objects.Where(o => o.gameObject.activeSelf).ToArray();
		if (active.Length > 0) sb.Append(" | " + label + " " + string.Join(" ", active.Select(o => o.transform.localPosition)));
	}

	static void Describe(GameObject go, int depth, StringBuilder sb)
	{
		// Returning before the children means an inactive object hides its whole subtree. OBJ is
		// skipped because Show reports the field on its own.
		if (!go.activeSelf || go.name == "OBJ") return;
		// Two spaces of indent per level: a button under RESULT_MAIN under RESULT sits at depth 2,
		// so it is indented four spaces.
		sb.Append(new string(' ', depth * 2)).Append(go.name);
		if (go.GetComponent<tk2dTextMesh>() != null) sb.Append(": ").Append(go.GetComponent<tk2dTextMesh>().text);
		if (go.GetComponent<tk2dSprite>() != null) sb.Append(" [").Append(go.GetComponent<tk2dSprite>().spriteName).Append("]");
		if (go.GetComponent<UIButton>() != null) sb.Append(" (press ").Append(go.GetComponent<UIButton>().message).Append(")");
		sb.AppendLine();
		foreach (Transform child in go.transform) Describe(child.gameObject, depth + 1, sb);
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	static GameObject Node(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	static GameObject Sprite(GameObject parent, string name, string sprite, float size = 1)
	{
		// A null parent makes a root object, which Prefab relies on.
		GameObject go = parent == null ? new GameObject(name) : Node(parent, name);
		tk2dSprite s = go.AddComponent<tk2dSprite>();
		s.spriteName = sprite;
		s.size = size;
		return go;
	}

	static tk2dTextMesh Text(GameObject parent, string name)
	{
		return Node(parent, name).AddComponent<tk2dTextMesh>();
	}

	static GameObject Button(GameObject parent, string name, string message)
	{
		// A button's sprite is named after the button. Its message is the MainController method
		// that "press" takes, for example "press OnPlayButton".
		GameObject go = Sprite(parent, name, name);
		go.AddComponent<UIButton>().message = message;
		return go;
	}

	static void Toggle(GameObject parent, string name, string message)
	{
		ToggleButtonHandler toggle = Button(parent, name, message).AddComponent<ToggleButtonHandler>();
		toggle.onSprite = name;
		// The off sprite swaps "_on" for "_off", so sound_on pairs with sound_off.
		toggle.offSprite = name.Replace("_on", "_off");
	}

	static GameObject Prefab(string name, string sprite, float size)
	{
		GameObject go = Sprite(null, name, sprite, size);
		Engine.Prefab(go);
		return go;
	}
}
