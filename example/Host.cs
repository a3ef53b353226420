/*
 * Turns each command line into simulated input or a direct message to a game object, then steps
 * the engine. Touch input persists between calls: a held arrow touch repeats on every frame until
 * cleared, and swipe touches wait in a queue that feeds one per frame. Start must run before any
 * command. Frame logs each scene change, and Show prints the visible UI and the track ahead as
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Reads the typed commands of README.md and plays them on the engine stand-in, a frame at least for each.
public static class Host
{
	/// <summary>
	/// The held touch set by tilt for the arrow scheme; Frame adds it on every frame until a tilt
	/// of 0 clears it.
	/// </summary>
	static Touch? arrow;
	/// <summary>
	/// Frame takes at most one touch from here per frame, so a swipe's Began and Ended touches
	/// arrive on separate frames.
	/// </summary>
	static readonly Queue<Touch> swipe = new Queue<Touch>();
	static string scene;

	public static void Start()
	{
		arrow = null;
		swipe.Clear();
		scene = null;
		Scenes.Register();
		Application.LoadLevel(0);
		Frame();
		Frame();
	}

	public static void Frame()
	{
		// The arrow touch comes first, then at most one queued swipe touch; e.g. a left tilt plus
		// a swipe sends (50, 50) and the Began touch on the first frame.
		var touches = new List<Touch>();
		if (arrow.HasValue) touches.Add(arrow.Value);
		if (swipe.Count > 0) touches.Add(swipe.Dequeue());
		Input.touches = touches.ToArray();
		Engine.Step();
		// Because scene starts null, the first scene loaded is logged too.
		if (scene != Application.loadedLevelName) Debug.Log("== scene " + (scene = Application.loadedLevelName));
	}

	public static void Run(string line)
	{
		// Splits off the command word and keeps the rest whole; e.g. "@Player Foo a b" gives
		// "@Player" and "Foo a b".
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : null;
		// Every command except an empty line and show runs this one frame after it acts. "frames
		// N" runs N frames instead, and 0 or less runs none.
		int frames = 1;
		switch (words[0])
		{
			case "":
				return;
			case "frames":
				// A missing or non-numeric count throws here; Program logs it and no frame runs.
				frames = int.Parse(arg);
				break;
			case "show":
				Show();
				return;
			case "key":
				Engine.PressKey(Enum.Parse<KeyCode>(arg));
				break;
			case "swipe":
				// Only "up" swipes up, and any other word or none swipes down. The end-minus-start
				// y of +200 is above PlayerControls' SwipeLength of 50 and jumps; -200 uses the
				// held power-up.
				float dy = arg == "up" ? 200 : -200;
				swipe.Enqueue(new Touch { fingerId = 1, position = new Vector2(400, 240), phase = TouchPhase.Began });
				swipe.Enqueue(new Touch { fingerId = 1, position = new Vector2(400, 240 + dy), phase = TouchPhase.Ended });
				// Two frames, so both queued touches are delivered before the command ends.
				frames = 2;
				break;
			case "tilt":
				// Invariant culture, so "-0.5" parses the same in any locale.
				float x = float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture);
				// One tilt feeds all three control schemes: the accelerometer, the Horizontal axis
				// and, for the arrow scheme, a touch held at a corner; e.g. tilt -0.5 holds a
				// touch at (50, 50).
				Input.acceleration = new Vector3(x, 0, 0);
				Input.SetAxis("Horizontal", x);
				arrow = x == 0 ? null : new Touch { fingerId = 0, position = new Vector2(x < 0 ? 50 : 750, 50), phase = TouchPhase.Stationary };
				break;
			case "click":
				Engine.Click = arg;
				break;
			case "open":
				Open(arg);
				break;
			default:
				// "@Name Method arg" sends to the named object after splitting the method word
				// from its argument. Other words go to MenuManager in the menu or GameController
				// in the game, and are only logged if neither exists.
				GameObject target;
				if (words[0].StartsWith("@"))
				{
					target = GameObject.Find(words[0].Substring(1));
					words = (arg ?? "").Split(' ', 2);
					arg = words.Length > 1 ? words[1].Trim() : null;
				}
				else
					target = GameObject.Find("MenuManager") ?? GameObject.Find("GameController");
				if (!target)
					Debug.Log("No such object: " + line);
				else
					target.SendMessage(words[0], arg);
				break;
		}
		for (int i = 0; i < frames; i++) Frame();
	}

	/// <summary>
	/// The script must have a public GUIskin field, or GetField returns null and SetValue throws.
	/// The last step needs MenuNGUI on the main camera, and only the menu scene's camera has one.
	/// </summary>
	static void Open(string script)
	{
		GameObject screen = new GameObject(script);
		screen.transform.parent = Camera.main.transform;
		Component c = screen.AddComponent(Type.GetType(script + ", Game"));
		c.GetType().GetField("GUIskin").SetValue(c, new GUISkin());
		if (c is About about) about.logo = new Texture2D(256, 64);
		if (c is Instructions instructions)
			instructions.images = Array.ConvertAll(new[] { "tilt", "arrows", "bats", "rocks", "trees", "ice", "mud" }, n => (Texture)new Texture2D(64, 64) { name = n });
		Camera.main.GetComponent<MenuNGUI>().showingMenus = true;
	}

	public static void Show()
	{
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(UIWidget)))
		{
			if (o is UILabel l && l.enabled && l.text != "")
				Debug.Log("  " + l.gameObject.name + ": " + l.text);
			else if (o is UISprite s && (s.spriteName != null || s.color != Color.white))
				Debug.Log("  " + s.gameObject.name + ": " + (s.spriteName != null ? "sprite " + s.spriteName + " " : "") + s.color);
		}
		foreach (string text in Engine.GuiTexts) Debug.Log("  GUI " + text.Replace("\n", " / "));
		if (PlayerControls.player)
		{
			Transform p = PlayerControls.player.transform;
			// Distances are relative to the player's z, and only platforms whose far end is still
			// ahead are listed; e.g. a platform spanning z 30 to 70 with the player at 0 prints
			// "30..70 m".
			IEnumerable<string> ahead = GameObject.FindGameObjectsWithTag("Platform").Select(g => g.GetComponent<BoxCollider>().bounds)
				.Where(b => b.max.z > p.position.z).Select(b => $"{b.min.z - p.position.z:0}..{b.max.z - p.position.z:0} m at height {b.max.y:0}");
			Debug.Log($"  Player x {p.position.x:0.0} y {p.position.y:0.0}{(PlayerControls.player.grounded ? " grounded" : "")}; platforms ahead: {string.Join(", ", ahead)}");
			// Gems, stars and obstacles ahead of the player, nearest first.
			IEnumerable<string> things = new[] { typeof(Gem), typeof(Star), typeof(Obstacle) }.SelectMany(UnityEngine.Object.FindObjectsOfType).Cast<Component>()
				.Select(c => c.transform).Where(t => t.position.z > p.position.z).OrderBy(t => t.position.z)
				.Select(t => $"{t.name} {t.position.z - p.position.z:0} m x {t.position.x:0.0}");
			Debug.Log($"  ahead: {string.Join(", ", things)}");
			GameObject record = GameObject.Find("LastRecord");
			if (record && record.transform.parent) Debug.Log($"  LastRecord marker {record.transform.position.z - p.position.z:0} m ahead");
		}
		foreach (UISlider s in UnityEngine.Object.FindObjectsOfType(typeof(UISlider))) Debug.Log($"  {s.name}: {s.sliderValue:0.00}");
	}
}
