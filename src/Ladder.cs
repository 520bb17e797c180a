using UnityEngine;

/// <summary>
/// Has no behaviour. Knights find ladders by the object name "ladder".
/// </summary>
public class Ladder : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
