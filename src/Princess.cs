/*
 * Lets the player cast at the room under the mouse: once time reaches spellDelay while play is
 * active, Ready plays, a left click casts type 3 and a right click casts type 4.
 */
using UnityEngine;

public class Princess : MonoBehaviour {

	public Room TargetRoom;
	
	private Spell spellPrefab;
	private GameObject spellEffectPrefab;

	private Logic Logic;
	
	/// <summary>
	/// Starting at 80, the first cast is ready 20 frames in.
	/// </summary>
	public int time = 80;
	public int spellDelay = 100;

	// Use this for initialization
	void Start () {
		this.Logic = FindObjectOfType<Logic>();
		
		spellPrefab = Resources.Load<Spell>("Prefabs/spell");
		spellEffectPrefab = Resources.Load<GameObject>("Prefabs/spelleffect");
	}
	
	// Update is called once per frame
	void Update () {
		if((time += 1) >= spellDelay && this.Logic.active) {
			animation.Play("Ready");
			
			if(Input.GetMouseButtonDown(0)) {
				Cast(3);
			}
			
			if(Input.GetMouseButtonDown(1)) {
				Cast(4);
			}
		} else {
			animation.Rewind();
		}
	}
	
	public void OnGUI () {
	}
	
	void Cast (int type) {
		GameObject cast = Instantiate(spellEffectPrefab, transform.position, new Quaternion()) as GameObject;
		cast.transform.parent = GameObject.Find("tower").transform;
		
		cast.GetComponent<Animation>().Play("Cast" + type);
		
		if(TargetRoom != null) {
			Spell spell = Instantiate(spellPrefab, TargetRoom.transform.position, new Quaternion()) as Spell;
			spell.Type = type;
			spell.Room = TargetRoom;
		
			// The cooldown restarts only when a room was targeted; without one the effect plays
			// but the princess stays ready.
			time = 0;
		}
	}	
	
	void OnTriggerEnter (Collider c) {
	}
	
	void OnTriggerStay (Collider c) {
	}
	
	void OnTriggerExit (Collider c) {
	}
}
