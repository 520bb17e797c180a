using UnityEngine;

public class Sun : MonoBehaviour {
	private Logic Logic;
	
	public float speed;
	
	// Use this for initialization
	void Start () {
		this.Logic = FindObjectOfType<Logic>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Logic.active) {
			// Sinks only while play is active.
			transform.Translate(0, -speed,  0);
		}
	}
	
	void OnTriggerEnter (Collider c) {
		// Reaching the ground while any knight remains calls ending 1.
		if(c.name == "ground") {
			if(FindObjectOfType<Knight>() != null) {
				this.Logic.Ending1();
			}
		}
	}
}
