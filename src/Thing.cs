using UnityEngine;

public class Thing : MonoBehaviour {
	
	public bool OnFire = false;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// There is a 1 in 500 chance per frame to catch fire, and no path sets OnFire back.
		if(!OnFire && Random.Range(0, 500) == 0) {
			OnFire = true;
		}
		
		if(OnFire) {
			(renderer as SpriteRenderer).sprite = Resources.Load<Sprite>("object1-broken");
		} else {
			(renderer as SpriteRenderer).sprite = Resources.Load<Sprite>("object1");
		}
	}
}
