using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds scene 0 as example/ does and plays it through the engine's frames with a player's input.
/// </summary>
public abstract class Play {
	protected Play() {
		Engine.quit = false;
		Input.mousePosition = new Vector3(float.MaxValue, float.MaxValue, 0);
		Engine.levels = new Action[] { Program.BuildScene };
		Engine.Load(0);
	}

	protected static void Frames(int count) {
		for (; count > 0; count--) {
			Engine.Frame();
		}
	}

	protected static void Click(int button = 0) {
		Input.Press(button);
		Engine.Frame();
	}

	protected static void Hover(string name) {
		Input.mousePosition = GameObject.Find(name).transform.position;
		Engine.Frame();
	}

	protected static bool Shown(string panel) {
		return GameObject.Find(panel).renderer.enabled;
	}

	protected static Logic Logic {
		get { return Object.FindObjectOfType<Logic>(); }
	}

	protected static Room Room(string name) {
		return GameObject.Find(name).GetComponent<Room>();
	}

	/// <summary>Clicks through the title and the intro; a quiet witch casts nothing.</summary>
	protected static void StartPlay(bool quietWitch = true) {
		for (int i = 0; i < 8; i++) {
			Click();
		}
		Object.FindObjectOfType<Witch>().enabled = !quietWitch;
	}

	/// <summary>Casts a spell the way the witch does; its Start runs in the frame that follows.</summary>
	protected static Spell Cast(int type, string room) {
		Spell spell = Object.Instantiate(Resources.Load<Spell>("Prefabs/spell")) as Spell;
		spell.Type = type;
		spell.Room = Room(room);
		Engine.Frame();
		return spell;
	}

	/// <summary>The first knight, 40 frames after it spawns: in room1.</summary>
	protected static Knight FirstKnight() {
		Frames(140);
		return Object.FindObjectOfType<Knight>();
	}
}
