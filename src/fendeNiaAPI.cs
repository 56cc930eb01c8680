/*
 * Waits two seconds after the scene starts, then loads build index 1.
 */
using UnityEngine;
using System.Collections;

public class fendeNiaAPI : MonoBehaviour {
	
	void Start () {
		StartCoroutine(appContinue());
	}
	
	private IEnumerator appContinue() {
		yield return new WaitForSeconds(2);
		Application.LoadLevel(1);
	}
}
