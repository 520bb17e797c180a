/*
 * Holds the knights inside the room and the single spell active there; hovering the mouse makes it
 * the princess's target, and leaving clears that.
 */
using UnityEngine;
using System.Collections.Generic;

public class Room : MonoBehaviour {
	
	public List<Knight> knights;
	public int Direction = 1;
	private Spell Spell;
	public Spell spell {
		get {
			return Spell;
		}
		set {
			Spell = value;
		}
	}
	private Princess princess;
	
	// Use this for initialization
	void Start () {
		princess = GameObject.Find("princess").GetComponent<Princess>();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnMouseOver () {
		princess.TargetRoom = this;
	}
	
	void OnMouseExit () {
		princess.TargetRoom = null;
	}
}
