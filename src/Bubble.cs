/*
 * Shows a random talk sprite above a knight and follows it each frame until the bubble expires or
 * the knight is gone.
 */
using UnityEngine;

public class Bubble : MonoBehaviour {
	
	public int time;
	public int delay = 200;
	public Knight knight;
	
	// Use this for initialization
	void Start () {
		(renderer as SpriteRenderer).sprite = Resources.Load<Sprite>("talk-" + Random.Range(1, 6));
	}
	
	// Update is called once per frame
	void Update () {
		if(knight!=null)
		{
			Vector3 pos = knight.transform.position;
			pos.y+=140;
			transform.position = pos;
		
			// With delay 200 the bubble lasts 202 frames, and clearing knight.bubble lets the
			// knight spawn a new one later.
			if(time++ > delay) {
				knight.bubble = null;
				Destroy(gameObject);
			}
		} else {
			Destroy(gameObject);
		}
	}
}
