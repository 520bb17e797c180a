/*
 * Every spellDelay frames while play is active, picks a random room from room1 to room5 and drops
 * a spell there, usually fire and sometimes earth. The cast effect starts at the witch and the
 * spell at the room's position, both parented to the tower. Touching a border flips its facing.
 */
using UnityEngine;

public class Witch : MonoBehaviour {

	private int Speed;
	/// <summary>
	/// Starting at 80, the first spell comes 20 frames in.
	/// </summary>
	public int time = 80;
	public int stopTime;
	public int spellDelay = 100;
	public int stopDelay = 300;
	public int stopDuration = 150;
	private Spell spellPrefab;
	private GameObject spellEffectPrefab;

	private Logic Logic;

	// Use this for initialization
	void Start () {
		this.Logic = FindObjectOfType<Logic>();
		
		spellPrefab = Resources.Load<Spell>("Prefabs/spell");
		spellEffectPrefab = Resources.Load<GameObject>("Prefabs/spelleffect");
	}

	static void RandomizeArray(Object []arr) {
		for (int i=arr.Length-1;i>0;i--) {
			int j = Random.Range(0,i);
			Object tmp = arr[i]; arr[i] = arr[j]; arr[j] = tmp;
		}
	}


	// Update is called once per frame
	void Update () {
		time++;
		if(time >= spellDelay && this.Logic.active) {
			time = 0;
			// Random.Range(1, 100) gives 1 to 99; values up to 15 pick earth, 15 chances in 99.
			int t = Random.Range(1, 100) > 15 ? 1 : 2;
			
			Room TargetRoom = GameObject.Find("room" + Random.Range(1, 6)).GetComponent<Room>();
		
			if(TargetRoom != null) {
				Vector3 p = TargetRoom.transform.position;
				GameObject cast = Instantiate(spellEffectPrefab, p, new Quaternion()) as GameObject;
				cast.transform.position = transform.position;
				cast.transform.parent = GameObject.Find("tower").transform;
				cast.GetComponent<Animation>().Play("Cast" + t);
			
				Spell spell = Instantiate(spellPrefab, p, new Quaternion()) as Spell;
				spell.transform.parent = GameObject.Find("tower").transform;
				spell.Type = t;
				spell.Room = TargetRoom;

			}
		}
	}
	
	void OnTriggerEnter (Collider c) {
		if(c.name == "border") {
			Speed = -Speed;
			
			Vector3 scale = transform.localScale;
			scale.x = -scale.x;
			transform.localScale = scale;
		}
	}
}
