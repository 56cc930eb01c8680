/*
 * Spawns a bot prefab at this object's pose once game status exists, and starts it when the level
 * signals game start. The coroutine polls each frame until status is non-null and loads the
 * prefab. It then subscribes StartBots, which unsubscribes itself before handing this spawner's
 * waypoints to the bot.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Linq;

public class BotPosition : MonoBehaviour {

	public Transform waypointsHolder;
	public Transform firstWaypoint; 
	public bool reverse;
	int nrBots = 6;

	internal GameObject bot;
	int[] convoiLevels;
	int selectedLevel;

	GameStatus gameStatus;
	ISound soundManager;


	void Start () { StartCoroutine(InitializeBotPosition ()); }
	
	IEnumerator InitializeBotPosition () {

		gameStatus = GameManager.Instance.GetGameStatus();

		while(gameStatus == null){
			gameStatus = GameManager.Instance.GetGameStatus();
			yield return null;
		}

		soundManager = GameManager.Instance.GetSoundManager ();

		convoiLevels = gameStatus.GetConvoiLevels ();
		selectedLevel = gameStatus.GetSelectedLevel ();

		// The int Random.Range excludes its max, so other levels get Bot1 to Bot5.
		if (convoiLevels.Contains (selectedLevel) == true) {
			bot =  Instantiate (Resources.Load<GameObject>("Bots/Bot" + 5)) as GameObject;
		} else { bot = Instantiate (Resources.Load<GameObject>("Bots/Bot" + UnityEngine.Random.Range(1, nrBots))) as GameObject; } 
		bot.transform.rotation = this.gameObject.transform.rotation;
		bot.transform.position = this.gameObject.transform.position;
		LevelManager.Instance.onStartGameStatus += StartBots;
	}

	void StartBots(){

		LevelManager.Instance.onStartGameStatus -= StartBots;

		bot.GetComponent<Bot>().InitializeBot(waypointsHolder, firstWaypoint, reverse);
	}
}
