/*
 * A spell placed in a room, whose Type picks fire 1, earth 2, water 3 or air 4. On Start it
 * resolves against the room's current spell: fire grows a fire, air feeds it, water puts it out,
 * earth knocks every listed knight down, and otherwise it takes over the room's slot. Each frame
 * fire burns the room's knights and grows after a long wait, while other types expire after
 * duration frames, and air pushes knights.
 */
using UnityEngine;

public class Spell : MonoBehaviour {
	public int duration = 50;
	
	public int size;
		
	/// <summary>
	/// Shared by all spells; Fire adds one per growth and Awake overwrites it with this instance's
	/// fireSizeHack.
	/// </summary>
	static public int fireSize;
	int fireSizeHack;
	
	public int spreadDelay = 1000;
	public int spreadTime;
	
	public int time;
	
	public int Type;
	
	public Room Room;
	
	private Logic Logic;
	public bool active = true;
	
	/// <summary>
	/// Grows the fire one step up to size 3, scaling by 10% per step above 1 (size 3 gives 1.2); a
	/// fire already at 3 starts the fire ending instead. Either way its timers restart.
	/// </summary>
	void Fire () {
		if(size < 3) {
			size++;
			fireSize++;
			(renderer as SpriteRenderer).sprite = Resources.Load<Sprite>("fire-" + size);
			
			
			if(size == 3) {
				animation.Play("firedanger");
			} else
			{
			animation.Play("fireanim");
			}
			
			
			Vector3 scale = transform.localScale;
			scale.x = 1 + 0.1f * (size - 1);
			scale.y = 1 + 0.1f * (size - 1);
			transform.localScale = scale;
		} else {
			this.Logic.Ending2();
		}
		
		active = true;
		
		time = 0;
		spreadTime = 0;
	}
	
	/// <summary>
	/// Destroy takes effect after this frame's updates, so the lines after it still run.
	/// </summary>
	void Unfire (int k=1) {
		(renderer as SpriteRenderer).sprite = null;
		
		Destroy(gameObject);
		
		active = false;
		
		spreadTime = 0;
	}
	
	void Awake() {
		fireSize = fireSizeHack;
	}
	
	void Start () {
		this.Logic = FindObjectOfType<Logic>();
		switch(Type) {
			
			case 1: //fire
				
				
				
				// A second fire in a burning room grows the existing one and removes itself.
				if(Room.spell != null && Room.spell.Type == 1) {
					Room.spell.Fire();
					Destroy(gameObject);
					return;
				}
				else if(Room.spell != null && Room.spell.Type == 4) {
					Destroy(Room.spell.gameObject);
					
					Room.spell = this;
					Fire ();
					
					return;
				}
				
				Fire ();
			
			
				break;
			
			case 2: //earth
				
				GameObject.Find("tower").GetComponent<Animation>().Play();
			
			
				// Earth hits knights in every room, each falling a floor at 13.75 per frame, 12
				// frames for 165 units.
				foreach(Room r in FindObjectsOfType(typeof(Room))) {
					foreach(Knight k in r.knights) {
						if(k != null) {
							Animation a = k.GetComponent<Animation>();
							if(a != null) {
							a.Stop();
							a.Play("Fall");
							}
							k.LevelDown(-13.75f);
						}
					}
				}
				
				Destroy(gameObject);
				return;
			case 3: //water
				
				

				// Water on fire removes that fire and is left unregistered, still expiring after
				// duration.
				if(Room.spell != null && Room.spell.Type == 1) {
					Room.spell.Unfire();
					return;
				}
			
				break;
				
			case 4: //air
				
				// Air on fire grows it and, like water, is not registered.
				if(Room.spell != null && Room.spell.Type == 1) {
					Room.spell.Fire();
					return;
				}				
				
				break;
		}
		
		// Any other spell already in the room is replaced.
		if(Room.spell != null) {
			Destroy(Room.spell.gameObject);
		}
		
		Room.spell = this;
	
		
	}
	
	void Update () {
		time++;
		
		// Fire is not removed here: with defaults it passes duration on frame 51 and grows on
		// frame 1051, then the cycle restarts.
		if(time > duration && this.Logic.active) {
			
			if(Type == 1) {
				spreadTime++;
				if(spreadTime > spreadDelay) {
					//SPREAD!
					Fire ();
				}
			}
			else
			{
				// Clears the room's slot only if it still points here, so a newer spell stays
				// registered.
				if(Room.spell == this) {
					Room.spell = null;
				}
				
				Destroy(gameObject);
			}
		}
		
		//logic
		
		int i = 0;
		switch(Type){
			case 1: //fire
		
				// Damage is 1.5 per size step per frame; a knight that dies removes itself from
				// this list, so i steps back to avoid skipping the next one.
				for(i = 0; i<Room.knights.Count; i++) {
					bool killed = Room.knights[i].Damage(1.5f * size);
					if(killed) {
						i--;
					}
				}
				
			
				break;
			case 2: //earth
				break;
			case 3: //water
				if(Random.Range(0,5) == 0) {
					GameObject shed = Instantiate(Resources.Load("Prefabs/Shed")) as GameObject;
					shed.transform.position = transform.position;
				}
				
				break;
			case 4: //air
				if(Random.Range(0,5) == 0) {
					GameObject wind = Instantiate(Resources.Load("Prefabs/wind")) as GameObject;
					wind.transform.position = transform.position;
				
					// Wind drifts in the room's Direction, and each knight gets an extra move of
					// twice its speed per frame.
					wind.GetComponent<Wind>().direction = Room.Direction;
				}
			
				foreach(Knight k in Room.knights) {
					k.Boost(2);
				}
				break;
		}
	}
}
