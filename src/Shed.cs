using UnityEngine;

public class Shed : MonoBehaviour {
	
	private int time;
	private int delay = 100;
	
	// Use this for initialization
	void Start () {
		// Spawns up to 150 units to either side and 40–59 units up.
		transform.Translate(Random.Range(-150,150),50 + Random.Range(-10, 10), 0);
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(-0.5f, -1.5f, 0);
		
		// Drifts down-left each frame and is destroyed after about 102 frames.
		if(time++ > delay) {
			Destroy(gameObject);	
		}
	}
}
