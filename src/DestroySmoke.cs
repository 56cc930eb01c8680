using UnityEngine;

public class DestroySmoke : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		Destroy(gameObject, 2f);
	}
	
}
