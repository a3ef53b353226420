/*
 * Registers a builder for each scene name with the engine. Each builder creates the objects the
 * game scripts look up by name or tag and fills the fields they read. Objects made with active
 * false are collected in hidden and switched off, children included, only at the end of a builder.
 * Menu and Game build the two playable scenes, and Loading holds only a screen and a loader that
 * moves on to game.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The host's part of the scenes: the objects the scripts find by name and tag, with the inspector fields they read.
// Art is a blank placeholder.
public static class Scenes
{
	public static void Register()
	{
		Engine.AddScene("menu", Menu);
		Engine.AddScene("game", Game);
		Engine.AddScene("loading", Loading);
	}

	/// <summary>
	/// Shared by every builder; HideHidden empties it, so each scene starts with an empty list.
	/// </summary>
	static readonly List<GameObject> hidden = new List<GameObject>();

	// A hidden object starts inactive with all its children, as a menu that NGUI hid.
	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		// Deactivation is left to HideHidden, so children created later under a hidden object are
		// switched off with it.
		var g = new GameObject(name);
		if (parent) g.transform.parent = parent.transform;
		if (!active) hidden.Add(g);
		return g;
	}

	static void HideHidden()
	{
		// SetActiveRecursively reaches the children too, so a hidden popup's label goes off with
		// the popup.
		foreach (GameObject g in hidden) g.SetActiveRecursively(false);
		hidden.Clear();
	}

	static UILabel Label(string name, GameObject parent, string text = "")
	{
		// Text defaults to empty, and Show skips empty labels when it prints.
		UILabel l = Obj(name, parent).AddComponent<UILabel>();
		l.text = text;
		return l;
	}

	static UILocalize Loc(string name, GameObject parent)
	{
		// The UILabel goes on the same object because UILocalize.UpdateKey writes its key into the
		// label of its own object.
		GameObject g = Obj(name, parent);
		g.AddComponent<UILabel>();
		return g.AddComponent<UILocalize>();
	}

	static T With<T>(string name, GameObject parent) where T : Component { return Obj(name, parent).AddComponent<T>(); }

	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	static Texture2D Tex(string name) { return new Texture2D(64, 64) { name = name }; }

	static GameObject Prefab(string name, string tag = "Untagged")
	{
		// Prefabs are made at the root and are never added to hidden.
		GameObject g = new GameObject(name) { tag = tag };
		g.AddComponent<MeshRenderer>();
		return g;
	}

	static BoxCollider Trigger(GameObject g)
	{
		BoxCollider b = g.AddComponent<BoxCollider>();
		b.isTrigger = true;
		return b;
	}

	/// <summary>
	/// Hidden by default. The label's text is the popup's own name, which tells popups apart in
	/// Show's output.
	/// </summary>
	static GameObject Popup(string name, GameObject parent, bool hide = true) { GameObject g = Obj(name, parent, !hide); Label(name + " Text", g, name); return g; }

	// Objects that live in both scenes' roots; Android Control and CallJavaCode keep themselves across loads.
	static void Common()
	{
		Obj("Swarm").AddComponent<SwarmController>();
		// Five keys, k0 to k4; the game scene gives its Android Control prefab the same five.
		Obj("Android Control").AddComponent<AndroidControll>().keys = new[] { "k0", "k1", "k2", "k3", "k4" };
		Obj("CallJavaCode").AddComponent<CallJavaCode>();
		Obj("UnityGameObjectReceiver").AddComponent<UnityGameObjectReceiver>();
	}

	static void Menu()
	{
		Common();
		GameObject cam = Obj("MenuManager");
		// The camera is named MenuManager and tagged MainCamera, so both
		// GameObject.Find("MenuManager") and Camera.main reach the MenuNGUI on it.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		MenuNGUI m = cam.AddComponent<MenuNGUI>();
		string[] names = { "Main Menu", "Start Menu", "Store", "Stats", "Options", "Credits", "Exit Popup", "Gem Packs", "Start Panel", "Loading Menu" };
		// Only index 0, Main Menu, starts visible; indexes 1 to 9 are hidden at the end. This
		// order fixes the indexes used below: 1 Start Menu, 2 Store, 3 Stats, 4 Options, 8 Start
		// Panel.
		m.Menus = names.Select((n, i) => Popup(n, cam, i > 0)).ToArray();
		m.Menus[8].transform.parent = m.Menus[1].transform;
		GameObject view = Obj("View", cam);
		view.AddComponent<SpringPosition>();
		m.camView = view.transform;
		// Found by name, so Common must already have made Swarm.
		m.SWARM = GameObject.Find("Swarm").GetComponent<SwarmController>();
		m.popUP = Popup("Not Enough Gems", cam);
		m.popUpRate = Popup("Rate Popup", cam);
		m.popUpSwarm = Popup("Swarm Popup", cam);

		GameObject main = m.Menus[0];
		m.sound = Obj("Sound On", main);
		m.sound.AddComponent<UISprite>().spriteName = "sound";
		m.noSound = Obj("Sound Off", main);
		m.noSound.AddComponent<UISprite>().spriteName = "nosound";
		m.buyableStuff = Obj("Store Badge", main, false);
		Label("Badge Count", m.buyableStuff);
		foreach (string b in new[] { "Leaderboards Button", "Achievements Button", "Dashboard Button" })
		{
			GameObject button = Obj(b, main);
			button.AddComponent<BoxCollider>();
			// Each button gets a collider and an icon that carries CheckSwarm.
			With<UISprite>(b + " Icon", button).gameObject.AddComponent<CheckSwarm>();
		}

		GameObject start = m.Menus[1];
		m.charName = Label("Char Name", start);
		m.charSprite = With<UISprite>("Char Sprite", start);
		m.gameModeLabel = Loc("Game Mode", start);
		m.gameModeDesc = Loc("Game Mode Description", start);
		m.LevelTypeName = Loc("Level Type", start);
		m.goButton = Obj("GO Button", start);
		With<UISlicedSprite>("GO Background", m.goButton);
		Loc("GO Label", m.goButton);

		GameObject store = m.Menus[2];
		GameObject anchor = Obj("Items Anchor", store);
		anchor.AddComponent<UIAnchor>();
		m.itemsView = Obj("Items View", anchor);
		m.items = Obj("Items", m.itemsView).transform;
		// Columns are PlayerPrefs key, base price, title and description. The title also names the
		// object and is the localize key that Item.Select shows.
		string[,] items = {
			{ "Turbo", "50", "Turbo", "Run faster for a while." }, { "Jetpack", "50", "Jetpack", "Fly over the gaps." },
			{ "Magnet", "50", "Magnet", "Pulls the gems near you." }, { "Invencibility", "50", "Invencibility", "Obstacles can't hurt you." },
			{ "Double", "100", "Double", "Stars double your gems." }, { "Bonus", "100", "Bonus", "Clusters of bonus gems." },
			{ "xrs1", "200", "Astro", "Unlocks Astro." }, { "xrs2", "200", "Fiona", "Unlocks Fiona." } };
		for (int i = 0; i < items.GetLength(0); i++)
		{
			GameObject g = Obj(items[i, 2], m.items.gameObject);
			With<UISlicedSprite>(items[i, 2] + " Background", g);
			Item item = g.AddComponent<Item>();
			item.prefsName = items[i, 0];
			// Item prices a purchase at this cost times (3 × level + 1); e.g. Turbo at level 2
			// costs 50 × 7 = 350.
			item.initialCost = int.Parse(items[i, 1]);
			item.title = items[i, 2];
			item.description = items[i, 3];
		}
		m.itemTitle = Loc("Item Title", store);
		m.itemDesc = Loc("Item Description", store);
		m.price = Label("Price", store);
		m.gemasLabel = Label("Gems", store);
		m.gemasButtonLabel = Loc("Buy Label", store);
		m.scrollB = Obj("Store Scroll", store);
		m.scrollB.AddComponent<UIScrollBar>();

		GameObject stats = m.Menus[3];
		m.totalGames = Label("Total Games", stats);
		m.totalDistance = Label("Total Distance", stats);
		m.totalGems = Label("Total Gems", stats);
		m.gamemodeTitle = Loc("Stats Mode", stats);
		m.highestScore = Label("High Score", stats);
		m.highestRun = Label("Longest Run", stats);
		m.mostGems = Label("Most Gems", stats);
		GameObject achAnchor = Obj("Achievements Anchor", stats);
		achAnchor.AddComponent<UIAnchor>();
		m.achievementsView = Obj("Achievements View", achAnchor);
		// One row per entry of Swarm.achievArray, numbered from 0 like SwarmController's achivs
		// flags.
		for (int i = 0; i < Swarm.achievArray.Length; i++)
		{
			GameObject row = Obj("Achievement " + i, m.achievementsView);
			Achievement a = row.AddComponent<Achievement>();
			a.numero = i;
			a.titulo = Loc("Title " + i, row);
			a.description = Loc("Text " + i, row);
			a.icon = With<UISprite>("Icon " + i, row);
			a.back = With<UISlicedSprite>("Row " + i, row);
		}
		m.scrollBStat = Obj("Stats Scroll", stats);
		m.scrollBStat.AddComponent<UIScrollBar>();

		GameObject options = m.Menus[4];
		m.controlPop = With<UIPopupList>("Control Popup", options);
		m.controlSprite = With<UISprite>("Control Icon", options);
		m.senseSlider = With<UISlider>("Sense Slider", options);
		m.volumeSlider = With<UISlider>("Volume Slider", options);

		GameObject music = Obj("Music");
		music.AddComponent<AudioSource>();
		music.AddComponent<DontDestroy>();

		GameObject intro = Obj("Intro");
		intro.AddComponent<Animation>().clip = new AnimationClip { name = "Intro", length = 1 };
		intro.AddComponent<SkinnedMeshRenderer>();
		AudioSource rumble = intro.AddComponent<AudioSource>();
		DoTheDance dance = intro.AddComponent<DoTheDance>();
		dance.emiter = With<ParticleEmitter>("Snow", intro);
		dance.tuneis = new[] { With<MeshRenderer>("Tunnel", intro) };
		dance.toChange = new Material(Shader.Find("Dance"));
		dance.toChange2 = new Material(Shader.Find("Dance Tunnel"));
		// Santa is a hidden root object, not a child of Intro.
		dance.Santa = Obj("Santa", null, false);
		dance.Santa.AddComponent<Animation>().clip = new AnimationClip { name = "Wave" };
		PlaySound play = intro.AddComponent<PlaySound>();
		play.source = rumble;
		play.RumbleSound = Clip("rumble");
		play.musicafinal = Clip("final music");

		GameObject character = Obj("Menu Character");
		character.AddComponent<SkinnedMeshCombiner>();
		Transform bone = Obj("Bone", character).transform;
		// Two skinned parts of one triangle each share one bone and carry zero bone weights; only
		// part 0 gets a texture.
		for (int i = 0; i < 2; i++)
		{
			SkinnedMeshRenderer part = With<SkinnedMeshRenderer>("Part " + i, character);
			part.sharedMesh = new Mesh
			{
				vertices = new[] { Vector3.zero, Vector3.up, Vector3.right },
				uv = new[] { new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1) },
				boneWeights = new BoneWeight[3]
			};
			part.bones = new[] { bone };
			part.material = new Material(Shader.Find("Diffuse")) { mainTexture = i == 0 ? Tex("Part 0") : null };
		}
		character.transform.position = new Vector3(0, -1, 5);
		// Runs last, once every hidden object and its children exist.
		HideHidden();
	}

	static void Loading()
	{
		Obj("Loading Screen").AddComponent<LoadingScreen>().texture = Tex("loading");
		// LoadNext passes "game" to LoadingScreen.Load in its Start.
		Obj("Loader").AddComponent<LoadNext>().level = "game";
	}

	static void Game()
	{
		GameObject player = Obj("Player");
		// The PlayerControls added below registers itself as PlayerControls.player in Awake.
		player.tag = "Player";
		player.transform.position = new Vector3(0, 1, 0);
		player.AddComponent<Rigidbody>();
		player.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
		player.AddComponent<AudioSource>();
		player.AddComponent<Animation>().clip = new AnimationClip { name = "Run" };
		player.AddComponent<PlayerControls>().CoinSound = Clip("coin");
		// ChaoCol is the feet trigger. Platform counts only colliders carrying a ChaoCol as the
		// player reaching its edge.
		GameObject feet = Obj("ChaoCol", player);
		feet.transform.localPosition = new Vector3(0, -0.4f, 0);
		Trigger(feet).size = new Vector3(0.8f, 1.6f, 0.8f);
		GameObject effect = Prefab("Pickup Effect");
		// The effect is used twice: through Engine.Prefab for ChaoCol, and as a plain transform
		// for the star prefabs below.
		effect.AddComponent<ParticleEmitter>().maxEnergy = 0.5f;
		feet.AddComponent<ChaoCol>().GemPickupEffect = Engine.Prefab(effect).GetComponent<ParticleEmitter>();

		GameObject cam = Obj("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 4, -8);
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>().clip = Clip("game music");
		cam.AddComponent<Shake>();

		// The game scene makes its own Swarm, and its SwarmController.Awake points
		// SwarmController.instance at it.
		Obj("Swarm").AddComponent<SwarmController>();

		GameObject gcObj = Obj("GameController");
		GameController gc = gcObj.AddComponent<GameController>();
		// Made with new GameObject instead of Obj, so it stays out of hidden before going to
		// Engine.Prefab.
		GameObject androidControl = new GameObject("Android Control");
		androidControl.AddComponent<AndroidControll>().keys = new[] { "k0", "k1", "k2", "k3", "k4" };
		gc.AndroidControl = Engine.Prefab(androidControl);
		gc.Metros = Label("Distance", gcObj);
		gc.Gemas = Label("Gems", gcObj);
		gc.countLabel = Label("Countdown", gcObj);
		gc.LevelUpTextLabel = Loc("Level Up Text", gcObj);
		gc.LevelUpTween = gc.LevelUpTextLabel.gameObject.AddComponent<UITweener>();
		gc.LevelUpTexts = new[] { "Level Up!", "Faster!", "Keep going!" };
		gc.PowerButton = Obj("Power Button", gcObj, false);
		gc.PowerSprite = With<UISprite>("Power Icon", gc.PowerButton);
		gc.PowerCdSprite = With<UISprite>("Power Cooldown Icon", gcObj);
		gc.PowerSlider = With<UISlider>("Power Slider", Obj("Power Cooldown", gcObj, false));
		gc.StarSlider = With<UISlider>("Star Slider", Obj("Star Timer", gcObj, false));
		// The power-up effects hang hidden under the player.
		gc.Jetpack = Obj("Jetpack Effect", player, false);
		Obj("A", gc.Jetpack);
		Obj("B", gc.Jetpack);
		gc.Invencibility = Obj("Shield Effect", player, false);
		With<ParticleEmitter>("Shield Particles", gc.Invencibility);
		gc.Turbo = Obj("Turbo Effect", player, false);
		gc.Magnet = Obj("Magnet Effect", player, false);
		gc.DieScreen = Obj("Die Screen", gcObj, false);
		gc.TotalDist = Label("Run Distance", gc.DieScreen);
		gc.TotalGemsLabel = Label("Run Gems", gc.DieScreen);
		gc.TotalScore = Label("Score", gc.DieScreen);
		// CountingEffect reads the UILabel that Label has just added to the same object.
		gc.TotalScore.gameObject.AddComponent<CountingEffect>();
		gc.TotalAcomGems = Label("Banked Gems", gc.DieScreen);
		gc.EscolheControlScreen = Popup("Control Chooser", gcObj);
		gc.PauseMenu = Popup("Pause Menu", gcObj);
		gc.OptionsMenu = Popup("Options Menu", gcObj);
		gc.senseSlider = With<UISlider>("Sense Slider", gc.OptionsMenu);
		gc.volumeSlider = With<UISlider>("Volume Slider", gc.OptionsMenu);
		gc.controlSprite = With<UISprite>("Control Icon", gc.OptionsMenu);
		gc.PopUpExit = Popup("Exit Popup", gcObj);
		gc.PopUpSure = Popup("Main Menu Popup", gcObj);
		HUDFPS fps = Obj("FPS").AddComponent<HUDFPS>();
		fps.label = Label("FPS Label", fps.gameObject);
		gc.FPS = fps;

		// Made at the root; Show reports it only once something gives it a parent.
		Obj("LastRecord");
		Obj("Lava").tag = "Lava";
		AudioManager audio = Obj("AudioManager").AddComponent<AudioManager>();
		audio.gameObject.AddComponent<AudioSource>();
		// Four clips each, listed explorer, astro, fiona, santa, as many as Chars has values.
		audio.hitSounds = new[] { Clip("explorer hit"), Clip("astro hit"), Clip("fiona hit"), Clip("santa hit") };
		audio.lavaSounds = new[] { Clip("explorer lava"), Clip("astro lava"), Clip("fiona lava"), Clip("santa lava") };
		audio.iceSound = Clip("ice");
		audio.mudSound = Clip("mud");
		audio.SnowStep = Clip("snow step");

		GameObject pcObj = Obj("PlatformCreator");
		// Platform and PlayerControls find the creator by this tag.
		pcObj.tag = "PlatformCreator";
		PlatformCreator pc = pcObj.AddComponent<PlatformCreator>();
		GameObject platform = new GameObject("Plataform");
		platform.AddComponent<Platform>();
		// The platform prefab carries Platform, which despawns its children from the pools named
		// Platforms, Gems and Obstacles.
		pc.NewPlatform = Engine.Prefab(platform).transform;
		pc.SectionEdge = Engine.Prefab(Prefab("Edge")).transform;
		pc.SectionMiddle = Engine.Prefab(Prefab("Middle")).transform;
		pc.SectionEdgeSnow = Engine.Prefab(Prefab("Snow Edge")).transform;
		pc.SectionMiddleSnow = Engine.Prefab(Prefab("Snow Middle")).transform;
		pc.Gem = new[] { GemPrefab("Gem"), GemPrefab("Red Gem") };
		pc.GemSnow = new[] { GemPrefab("Ice Gem") };
		// Only the bat sticks to the player.
		pc.Obstacle = new[] { ObstaclePrefab("Rock", AudioManager.Efeitos.rock, false), ObstaclePrefab("Lava Pool", AudioManager.Efeitos.lava, false), ObstaclePrefab("Bat", AudioManager.Efeitos.rock, true) };
		pc.ObstacleSnow = new[] { ObstaclePrefab("Ice", AudioManager.Efeitos.ice, false), ObstaclePrefab("Mud", AudioManager.Efeitos.mud, false), ObstaclePrefab("Snowman", AudioManager.Efeitos.snow, false) };
		pc.Star = StarPrefab("Star", false, effect.transform);
		pc.Cluster = StarPrefab("Cluster", true, effect.transform);
		// The classic and snow pools share the pool names that Platform looks up; all six start
		// hidden.
		pc.PlatformPoolClassic = Pool("Platforms", "Classic", pcObj);
		pc.GemsPoolClassic = Pool("Gems", "Classic", pcObj);
		pc.ObstaclePoolClassic = Pool("Obstacles", "Classic", pcObj);
		pc.PlatformPoolSnow = Pool("Platforms", "Snow", pcObj);
		pc.GemsPoolSnow = Pool("Gems", "Snow", pcObj);
		pc.ObstaclePoolSnow = Pool("Obstacles", "Snow", pcObj);
		// The effects pool stays active.
		Obj("Efects").AddComponent<SpawnPool>().poolName = "Efects";
		pc.tuneis = new[] { With<MeshRenderer>("Tunnel", pcObj) };
		pc.SnowTuneis = new Material(Shader.Find("Snow Tunnel"));
		HideHidden();
	}

	static GameObject Pool(string name, string set, GameObject parent)
	{
		GameObject g = Obj(name + " " + set, parent, false);
		g.AddComponent<SpawnPool>().poolName = name;
		return g;
	}

	static Transform GemPrefab(string name)
	{
		GameObject g = Prefab(name, "Gems");
		Trigger(g);
		g.AddComponent<Gem>();
		g.AddComponent<ChangeToUnused>();
		return Engine.Prefab(g).transform;
	}

	static Transform ObstaclePrefab(string name, AudioManager.Efeitos fx, bool sticky)
	{
		GameObject g = Prefab(name);
		Trigger(g).size = new Vector3(1, 2, 1);
		g.AddComponent<AudioSource>();
		Obstacle o = g.AddComponent<Obstacle>();
		o.FX = fx;
		o.HitAnimation = "Hit";
		o.HitAnimationTime = 0.5f;
		o.StickToPlayer = sticky;
		if (sticky)
		{
			o.StickTime = 3;
			o.Offset = new Vector3(0, 1.5f, 0);
			o.Bounce = Vector3.zero;
			// PlayerControls multiplies jump speed by its JumpChange and restores it to 1 when
			// JumpChangeTime runs out; e.g. 0.5 turns a JumpSpeed of 8 into 4.
			o.JumpChange = 0.5f;
			o.JumpChangeTime = 3;
		}
		return Engine.Prefab(g).transform;
	}

	static Transform StarPrefab(string name, bool bonus, Transform effect)
	{
		GameObject g = Prefab(name);
		Trigger(g);
		Star s = g.AddComponent<Star>();
		// Bonus tells Cluster from Star; both share one pickup effect.
		s.Bonus = bonus;
		s.PickupEffect = effect;
		return Engine.Prefab(g).transform;
	}
}
