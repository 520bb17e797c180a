/*
 * Runs the story slides. A first click starts the intro, which shows its slides in turn and then
 * sets Logic.active to begin play; the Ending coroutines, started through Logic, stop play and
 * show their own slides before the end card. Slides are scene objects found by name whose
 * SpriteRenderers are toggled. Update sets the shared skip flag on click or Space to cut the
 * current slide short, quits on Escape, and once ended is set reloads scene 0 instead.
 */
using UnityEngine;
using System.Collections;

public class Scenes : MonoBehaviour {
	bool isPlaying = false;
	/// <summary>
	/// Set by Update and cleared by the running slide loop, so one click cuts short only the slide
	/// showing at that moment.
	/// </summary>
	bool skip = false;
	bool ended = false;
	
	Logic Logic;
	public bool flood = false;
	
	GameObject shed;
	
	// Use this for initialization
	void Start () {
		this.Logic = FindObjectOfType<Logic>();
		shed = Resources.Load("Prefabs/Shed") as GameObject;
	}
	
	// Update is called once per frame
	void Update () {
		// Intro sets isPlaying itself, so later clicks fall through to skip handling instead of
		// restarting it.
		if(!isPlaying && Input.GetMouseButtonDown(0)) {
			StartCoroutine(Intro());
		} else {
			
			// Once Ending3 sets flood, 15 sheds appear every frame at random spots with x from
			// -1000 to 1000 and y from -800 to 800.
			if(flood) {
				for(int i=0; i<15; i++) {
					GameObject go = Instantiate(shed) as GameObject;
				
					go.transform.position = new Vector3(Random.Range(-1000,1000), Random.Range(-800, 800), 0);
				
				}
			}
			
			
			if(Input.GetKey(KeyCode.Escape)) {
				Application.Quit();
			} else {
				// After an ending, the inputs that would skip a slide restart the game instead.
				if(ended && (Input.GetKey(KeyCode.Space) || Input.GetMouseButtonDown(0))) {
					Application.LoadLevel(0);
				} else if(Input.GetMouseButtonDown(0) || Input.GetKey(KeyCode.Space)) {
					skip = true;
				}
			}
		}
	}
	
	public IEnumerator Intro () {
		GameObject.Find("start").renderer.enabled = false;
		isPlaying = true;
		
		int i = 1;
		
		// Each pass hides the previous slide and shows a{i}; the superknight appears with slide 4.
		for(i=1; i<=7; i++) {
			if(i > 1) {
				GameObject.Find("a" + (i-1)).GetComponent<SpriteRenderer>().enabled = false;
				
			}
			
			if(i == 4) {
				GameObject.Find("superknight").GetComponent<SpriteRenderer>().enabled = true;
			}
			
			
			GameObject.Find("a" + i).GetComponent<SpriteRenderer>().enabled = true;
			
			float time = 0;
			// Waits up to 7.5 seconds in 0.1 s steps unless skip is set, then clears skip so the
			// next slide gets its full time.
			while(time < 7.5 && !skip) {
				time+=0.1f;
				yield return new WaitForSeconds(0.1f);
			}
			skip = false;
		}
		
		// The loop leaves i at 8, so this hides a7.
		GameObject.Find("a"+(i-1)).GetComponent<SpriteRenderer>().enabled = false;
		
		this.Logic.active = true;
		GameObject.Find("superknight").animation.Play("Walk");
		
		yield return true;
	}
	
	
	
	public IEnumerator Ending1 () {
		this.Logic.active = false;
		
		// Places caption b1 170 units above the first knight found.
		Vector3 p = FindObjectOfType<Knight>().transform.position;
		p.y+=170;		
		
		GameObject b = GameObject.Find("b1");
		b.transform.position = p;
		b.GetComponent<SpriteRenderer>().enabled = true;
		
		float time = 0;
		while(time < 7.5 && !skip) {
			time+=0.1f;
			yield return new WaitForSeconds(0.1f);
		}
		skip = false;
		
		
		int i = 2;
		
		// Slide 2 also hides every knight and slide 3 hides every spell, clearing the field as the
		// story goes on.
		for(i=2; i<=4; i++) {
			GameObject.Find("b" + (i-1)).GetComponent<SpriteRenderer>().enabled = false;
			
			if(i == 2) {
					foreach(Knight k in FindObjectsOfType<Knight>()) {
						k.animation.Play("Hide");
					}
			}
			
			if(i == 3) {
					foreach(Spell spell in FindObjectsOfType<Spell>()) {
						spell.animation.Play("Hide");
					}
			}
			
			GameObject.Find("b" + i).GetComponent<SpriteRenderer>().enabled = true;
			
			time = 0;
			while(time < 7.5 && !skip) {
				time+=0.1f;
				yield return new WaitForSeconds(0.1f);
			}
			skip = false;
		}
		
		// Here i is 5, so this hides b4 before the end card.
		GameObject.Find("b" + (i-1)).GetComponent<SpriteRenderer>().enabled = false;
		GameObject.Find("end").GetComponent<SpriteRenderer>().enabled = true;
		
		ended = true;
		
		yield return true;
	}
	
	
	
	public IEnumerator Ending2 () {
		this.Logic.active = false;

		float time = 0;
		GameObject.Find("c0").GetComponent<SpriteRenderer>().enabled = true;
		
		for(int i=1; i<=2; i++) {
			if(i > 1) {
				GameObject.Find("c" + (i-1)).GetComponent<SpriteRenderer>().enabled = false;
				
			}
			
			
			GameObject.Find("c" + i).GetComponent<SpriteRenderer>().enabled = true;
			

			time = 0;
			while(time < 7.5 && !skip) {
				time+=0.1f;
				yield return new WaitForSeconds(0.1f);
			}
			skip = false;
		}
		
		// c3 shows at once and c4 joins it a second later; both stay up for one timed wait before
		// c3 gives way to the end card.
		GameObject.Find("c2").GetComponent<SpriteRenderer>().enabled = false;
		GameObject.Find("c3").GetComponent<SpriteRenderer>().enabled = true;
		 
		yield return new WaitForSeconds(1f);
		 
		GameObject.Find("c4").GetComponent<SpriteRenderer>().enabled = true;
		
		time = 0;
		while(time < 7.5 && !skip) {
			time+=0.1f;
			yield return new WaitForSeconds(0.1f);
		}
		skip = false;
		
		GameObject.Find("c3").GetComponent<SpriteRenderer>().enabled = false;
		GameObject.Find("end").GetComponent<SpriteRenderer>().enabled = true;
		
		ended = true;
		
		yield return true;
	}
	
	public IEnumerator Ending3 () {
		this.Logic.active = false;
		
		
		// The witch plays its death and the princess is flipped to face the other way before the d
		// slides.
		FindObjectOfType<Witch>().animation.Play("Die");
		Vector3 s = FindObjectOfType<Princess>().transform.localScale;
		s.x = -s.x;
		FindObjectOfType<Princess>().transform.localScale = s;
		
		
		float time = 0;
		while(time < 7.5 && !skip) {
			time+=0.1f;
			yield return new WaitForSeconds(0.1f);
		}
		skip = false;
		
		int i = 1;
		
		for(i=1; i<=3; i++) {
			if(i > 1) {
				GameObject.Find("d" + (i-1)).GetComponent<SpriteRenderer>().enabled = false;
				
			}
			
			
			GameObject.Find("d" + i).GetComponent<SpriteRenderer>().enabled = true;
			
			time = 0;
			while(time < 7.5 && !skip) {
				time+=0.1f;
				yield return new WaitForSeconds(0.1f);
			}
			skip = false;
		}
		
		flood = true;
		
		// Each knight drops a floor through LevelDown (12 frames at 13.75) plus a second fall of
		// 1000 units at 9 per frame (112 frames). That second fall runs on this object, so
		// StopAllCoroutines on the knight does not end it.
		foreach(Knight k in FindObjectsOfType<Knight>()) {
			k.animation.Play("Fall");
			
			k.LevelDown(-13.75f);
			
			StartCoroutine(k.Elevate(-9, 1000));
		}

		foreach(Spell spell in FindObjectsOfType<Spell>()) {
			spell.animation.Play("Hide");
		}
		
		// The loop leaves i at 4, so this hides d3.
		GameObject.Find("d" + (i-1)).GetComponent<SpriteRenderer>().enabled = false;
		GameObject.Find("end").GetComponent<SpriteRenderer>().enabled = true;
		
		ended = true;
		
		yield return true;
	}
	
}
