/*
 * In the editor, draws a unit cube at this object's position and at each active child transform.
 */
using UnityEngine;

public class DrawGizmos : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDrawGizmos ()
	{
		Transform[] allChildren = gameObject.GetComponentsInChildren<Transform>();
		foreach(Transform child in allChildren)
			Gizmos.DrawCube(child.position, Vector3.one);
	}
}
