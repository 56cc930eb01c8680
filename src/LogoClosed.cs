/*
 * Logs, then loads the scene named MainScene whenever TriggerLogoClosed is called.
 */
using UnityEngine;

public class LogoClosed : MonoBehaviour {

	public void TriggerLogoClosed()
	{
		Debug.Log("trigger logo was closed");
		Application.LoadLevel("MainScene");
	}
}
