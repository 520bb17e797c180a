// The host's part of the game: builds scene 0 (objects, prefabs, blank sprites), runs frames and
// takes typed commands from standard input, one a line.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program {
	/// <summary>
	/// Status reads the panels in this order, so the order of names here is the order they are
	/// printed in; BuildScene enables only "start".
	/// </summary>
	static readonly string[] panels =
		"start a1 a2 a3 a4 a5 a6 a7 b1 b2 b3 b4 c0 c1 c2 c3 c4 d1 d2 d3 end superknight".Split(' ');
	/// <summary>
	/// Indexed by Spell.Type in Status. The tests use 1 for fire, 2 for earth, 3 for water and 4
	/// for air, which matches these positions.
	/// </summary>
	static readonly string[] types = { "none", "fire", "earth", "water", "air" };

	public static void Main() {
		// Engine.Load(0) calls levels[0], so BuildScene runs inside Load after the scene has been
		// cleared.
		Engine.levels = new Action[] { BuildScene };
		Engine.Load(0);
		string line;
		// The loop ends when a script quits or input runs out. A status line follows every
		// command, including one the usage message rejects.
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			Run(line.Trim().Split(' '));
			Console.WriteLine(Status());
		}
	}

	/// <summary>Scene 0: a tower of five rooms (room1 at the bottom), 165 units a floor, with a ladder at
	/// alternate ends; the witch above room5; the prefabs and sprites the scripts load.</summary>
	public static void BuildScene() {
		foreach (string sprite in "talk-1 talk-2 talk-3 talk-4 talk-5 fire-1 fire-2 fire-3 object1 object1-broken".Split(' ')) {
			Resources.Add(sprite, new Sprite { name = sprite });
		}
		// Resources.Add takes each prefab out of Engine.objects, so it gets no Start or Update and
		// GameObject.Find cannot see it. Scripts only get working copies through Instantiate.
		GameObject knight = Box(Make("knight", -250, 0, typeof(Knight), typeof(SpriteRenderer), typeof(Animation)), 40, 40);
		knight.GetComponent<Knight>().speed = 1.5f;
		Resources.Add("Prefabs/knight", knight);
		Resources.Add("Prefabs/spell", Make("spell", 0, 0, typeof(Spell), typeof(SpriteRenderer), typeof(Animation)));
		Resources.Add("Prefabs/spelleffect", Make("spelleffect", 0, 0, typeof(Animation)));
		Resources.Add("Prefabs/Bubble", Make("Bubble", 0, 0, typeof(Bubble), typeof(SpriteRenderer)));
		Resources.Add("Prefabs/Shed", Make("Shed", 0, 0, typeof(Shed), typeof(SpriteRenderer)));
		Resources.Add("Prefabs/wind", Make("wind", 0, 0, typeof(Wind), typeof(SpriteRenderer)));

		Make("logic", 0, 0, typeof(Logic), typeof(Scenes));
		Make("sky", 0, 1000, typeof(Animation));
		Box(Make("sun", 600, 1000, typeof(Sun)), 60, 60).GetComponent<Sun>().speed = 0.2f;
		Box(Make("ground", 0, -250), 4000, 100);
		Make("tower", 0, 330, typeof(Animation));
		Make("princess", 0, 900, typeof(Princess), typeof(Animation));
		Box(Make("witch", 0, 825, typeof(Witch), typeof(Animation)), 60, 60);
		Box(Make("border", 35, 825), 20, 60);
		for (int floor = 1; floor <= 5; floor++) {
			// Odd floors face right and even floors face left. For example, floor 3 gives
			// direction 1, a room at y 330 and a ladder at x 200, while floor 4 gives y 495 and a
			// ladder at x -200.
			int direction = floor % 2 == 1 ? 1 : -1;
			GameObject room = Box(Make("room" + floor, 0, (floor - 1) * 165, typeof(Room)), 400, 165);
			room.tag = "rooms";
			room.GetComponent<Room>().Direction = direction;
			Box(Make("ladder", 200 * direction, (floor - 1) * 165, typeof(Ladder)), 20, 20);
		}
		Make("cloud", -800, 1100, typeof(Cloud)).GetComponent<Cloud>().speed = 0.3f;
		Make("thing", 300, 0, typeof(SpriteRenderer), typeof(Thing));
		foreach (string panel in panels) {
			// Every panel sits at (0, 400) with its renderer off, except "start".
			Make(panel, 0, 400, typeof(SpriteRenderer)).renderer.enabled = panel == "start";
		}
		GameObject.Find("superknight").AddComponent<Animation>();
	}

	/// <summary>
	/// The GameObject constructor already adds a Transform and registers the object. Each part is
	/// then added in the order given, and AddComponent sends its Awake at once.
	/// </summary>
	static GameObject Make(string name, float x, float y, params Type[] parts) {
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		foreach (Type part in parts) {
			go.AddComponent(part);
		}
		return go;
	}

	/// <summary>
	/// The collider is a box of this width and height, centred on the object's position.
	/// </summary>
	static GameObject Box(GameObject go, float width, float height) {
		go.AddComponent<Collider>().size = new Vector3(width, height, 0);
		return go;
	}

	static void Run(string[] words) {
		// Split always yields at least one word, so words[0] exists. An empty line gives "", which
		// falls to the usage message and runs no frame.
		switch (words[0]) {
			case "wait":
				int frames;
				// A count that fails to parse leaves frames at 0, so "wait x" runs nothing, while
				// a bare "wait" runs one frame.
				int.TryParse(words.Length > 1 ? words[1] : "1", out frames);
				for (; frames > 0 && !Engine.quit; frames--) {
					Engine.Frame();
				}
				// Wait returns here so that it does not run the one extra frame the other commands
				// get.
				return;
			case "click":
				// The press lasts for a single frame because Engine.Frame calls Input.Release at
				// its end.
				Input.Press(0);
				break;
			case "rclick":
				Input.Press(1);
				break;
			case "space":
				Input.Hold(KeyCode.Space);
				break;
			case "esc":
				Input.Hold(KeyCode.Escape);
				break;
			case "hover":
				GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
				// With no name, or a name Find cannot match, the pointer moves to float.MaxValue.
				// No box holds that point, so the hovered objects get OnMouseExit.
				Input.mousePosition = target != null ? target.transform.position : new Vector3(float.MaxValue, float.MaxValue, 0);
				break;
			default:
				Console.Error.WriteLine("commands: wait N, click, rclick, space, esc, hover [NAME]");
				return;
		}
		Engine.Frame();
	}

	/// <summary>The frame, whether play is on, the panels shown, each knight (level:health:room) and each
	/// room's spell (type size).</summary>
	static string Status() {
		List<string> shown = new List<string>(), knights = new List<string>(), spells = new List<string>();
		foreach (string panel in panels) {
			if (GameObject.Find(panel).renderer.enabled) {
				shown.Add(panel);
			}
		}
		foreach (Knight k in Object.FindObjectsOfType<Knight>()) {
			// Each knight is printed as level:health:room, with "-" for a knight that has no room.
			knights.Add(k.level + ":" + k.Health + ":" + (k.room != null ? k.room.name : "-"));
		}
		for (int floor = 1; floor <= 5; floor++) {
			Spell spell = GameObject.Find("room" + floor).GetComponent<Room>().spell;
			spells.Add(spell != null ? types[spell.Type] + " " + spell.size : "-");
		}
		// This assumes the "logic" object from BuildScene is in the scene; without it
		// FindObjectOfType gives null and this line throws.
		return "frame " + Engine.frameCount + " | play " + (Object.FindObjectOfType<Logic>().active ? "on" : "off")
			+ " | panels " + string.Join(" ", shown) + " | knights " + string.Join(" ", knights)
			+ " | spells " + string.Join(", ", spells);
	}
}
