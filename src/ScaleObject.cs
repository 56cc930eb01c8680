/*
 * At start, sets x scale to aspect ratio times 7.2, so 1920×1080 gives 12.8.
 */
using UnityEngine;

public class ScaleObject : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		float newX = (Screen.width *7.2f) / (Screen.height);
		transform.localScale = new Vector3(newX, transform.localScale.y, transform.localScale.z);
	}
}
