using UnityEngine;

public class Cloud : MonoBehaviour {
	
	public float speed;
	
	public Logic Logic;
	
	// Use this for initialization
	void Start () {
		this.Logic = FindObjectOfType<Logic>();
	}
	
	// Update is called once per frame
	void Update () {
		// Moves speed units each frame, so drift speed depends on frame rate.
		transform.Translate(speed,  0, 0);
	}
}
