/*
 * At start, applies the configured sorting layer name and order to this object's renderer.
 */
using UnityEngine;

public class SetObjectOrder : MonoBehaviour {

	public string sortingLayerName;
	public int orderInLayer;
	// Use this for initialization
	void Start () {
	    renderer.sortingLayerName = sortingLayerName;
		renderer.sortingOrder = orderInLayer;
	}
}
