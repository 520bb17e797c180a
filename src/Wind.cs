using UnityEngine;

public class Wind : MonoBehaviour {
	
	private int time;
	private int delay = 100;
	
	public int direction = 1;
	
	// Use this for initialization
	void Start () {
		// Starts 131–170 units behind, along its direction, then moves 3.7 units per frame for
		// about 102 frames.
		transform.Translate((-150 + Random.Range(-20,20)) * direction,10 + Random.Range(-80, 80), 0);
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(3.7f * direction,  0, 0);
		
		if(time++ > delay) {
			Destroy(gameObject);	
		}
	}
}
