/*
 * Moves a knight sideways each frame while play is active, climbs it a floor when it touches a
 * ladder, and turns it around after each climb or fall. Room triggers keep it listed in the room
 * it occupies, and spells use that list to burn or push it. myactive is false while it climbs,
 * falls or burns, which stops walking, boosts and ladder climbs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Knight : MonoBehaviour {
		
	public Room room;
	public float speed = 0.01f;
	public int level = 1;
	public float Health = 100;

	private Logic Logic;
	public Bubble bubble;

	private float elevation;
	public bool isSlow;
	private bool once = true;

	bool myactive = true;
	
	public void LevelUp(float s = 1) {
		StartCoroutine(Elevate(s));
	}
	/// <summary>
	/// If a climb or burn is under way, it is cancelled and the fall covers 165 plus the height
	/// gained so far, ending one floor below where that climb began.
	/// </summary>
	public void LevelDown(float s = -1) {
		if(!myactive) {
			StopAllCoroutines();
			StartCoroutine(Elevate(s, 165 + elevation));
		} else {
			StartCoroutine(Elevate(s));
		}
	}
	public void Move(float x, float y, float z) {
		Vector3 p = transform.position;
		p.x += x;
		p.y += y;
		p.z += z;
		transform.position =  p;
	}

	/// <summary>
	/// Returns true only on the hit that drops Health below zero; the knight then leaves its room's
	/// list, and the fire loop in Spell relies on that.
	/// </summary>
	public bool Damage(float dmg) {
		if(Health >= 0) {
			Health -= dmg;
			if(Health < 0) {
				speed = 0;
				room.knights.Remove(this);
				myactive = false;
				GetComponent<Animation>().Play("Burn");
				return true;
			}
		}
		return false;
	}
	public void Die() {
		StopAllCoroutines();
		Destroy(gameObject);
	}


	void Start () {
		this.Logic = FindObjectOfType<Logic>();
	}	
		
	void Update () {
		if(this.Logic.active) {
			if(myactive) {
			if(isSlow) {
					Move(speed/5, 0, 0);
				} else {
					Move(speed, 0, 0);
				}
				
				// There is about one chance in 2500 per frame, only from level 2 up and only while
				// no bubble is showing.
				if(level > 1  && bubble == null &&  Random.Range(0, 2500) == 0) {
				bubble = (Instantiate(Resources.Load("Prefabs/Bubble")) as GameObject)
						.GetComponent<Bubble>();
				bubble.knight = this;	
				}
			}

			if(level < 1) {
				speed = 0;
			}
	
		} else if(once) {
			once = false;
			GetComponent<Animation>().Stop();
		}
	}
	public void Boost(float k) {
		if(myactive) {
			Move(speed * k, 0, 0);
		}
	}
	/// <summary>
	/// Moves s per frame until the distance covered reaches max; for example, s = 1 climbs 165
	/// units in 165 frames. Then level changes by one, speed and facing flip, and below level 1 the
	/// knight turns black.
	/// </summary>
	public IEnumerator Elevate (float s, float max = 165) {
		myactive = false;
		float t = 0;
		while(Mathf.Abs(t) < max) {
			Move(0, s, 0);
			elevation += s;
			t += s;
			yield return null;
		}
		
		level+=s > 0 ? 1 : -1;
		speed = -speed;
		
		Vector3 scale = transform.localScale;
		scale.x = -scale.x;
		transform.localScale = scale;
		
		elevation = 0;
		if(level > 0) {
			if(Health > 0) {
				GetComponent<Animation>().Play("Walk");
			} else {
				Die();
			}
		} else {
			myactive = false;
			(renderer as SpriteRenderer).color = Color.black;
		}
		
		myactive = true;
		yield return true;
	}
	
	void OnTriggerEnter (Collider c) {
		if(c.transform.name == "ladder" && myactive) {
			LevelUp();
		}
		
		// Only living knights switch rooms, and they leave the previous room's list first.
		if(c.tag == "rooms" && Health > 0) {
			if(room != null) {
				room.knights.Remove(this);
			}
			room = c.GetComponent<Room>();
			room.knights.Add(this);
		}
		if(c.name == "witch") {
			Debug.Log(c);
			animation.Stop();
			c.collider.enabled = false;
			GameObject.FindObjectOfType<Logic>().Ending3();
		}
	}
	
	void OnTriggerExit (Collider c) {
		if(c.tag == "rooms") {
			Room theRoom = c.GetComponent<Room>();
			theRoom.knights.Remove(this);
		}
	}
}
