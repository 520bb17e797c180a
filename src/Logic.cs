/*
 * While active, animates the sky and spawns a knight prefab every delay frames, with the gap
 * shrinking after each spawn; each Ending stops play and runs the matching Scenes coroutine.
 */
using UnityEngine;

public class Logic : MonoBehaviour {

	public int delay = 100;
	
	public bool active = false;
	public float time = 0;
	
	Knight knight;
	Scenes Scenes;
	
	GameObject sky;
	
	// Use this for initialization
	void Start () {
		knight = Resources.Load<Knight>("Prefabs/knight");
		this.Scenes = FindObjectOfType<Scenes>();
		
		sky = GameObject.Find("sky");
	}
	
	// Update is called once per frame
	void Update () {
		if(active) {
			sky.animation.enabled = true;
			sky.animation.Play();
		
			time++;
		
			// With delay 100 the first knight comes on frame 100, the next 99 frames later, and so
			// on.
			if(time >= delay) {
				time = 0;
				delay--;
				Instantiate(knight);
			}
		} else {
			sky.GetComponent<Animation>().enabled = false;
		}
	}


	public void Ending1() {
		active = false;
		this.Scenes.StartCoroutine(this.Scenes.Ending1());
	}
	public void Ending2() {
		active = false;
		this.Scenes.StartCoroutine(this.Scenes.Ending2());
	}
	public void Ending3() {
		active = false;
		this.Scenes.StartCoroutine(this.Scenes.Ending3());
	}
}
