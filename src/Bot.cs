/*
 * Drives an AI car around a looping ring of waypoints and halts it when something is ahead or it
 * collides. InitializeBot must run first: it stores the start pose, picks a speed, parses the
 * first waypoint index and sets drive. While the game runs unpaused, FixedUpdate moves the bot,
 * steers it toward the target, spins the wheels and advances waypoints. A car in the front
 * linecast or a collision clears drive, and a delayed ResumeDriving sets it again.
 */
using UnityEngine;

[System.Serializable]
public class BotWheel{
	public Transform wheelGraphics;
	public float wheelRadius;
	public bool hideRadius;
	public bool isFixed;

	internal float rotation;

}

public class Bot : MonoBehaviour {

	private float speed = 5f;
	private float rotationSpeed;
	private float currentSpeed;
	private Quaternion targetRotation;
	private Transform target;
	private int currentWaypoint;
	private Transform waypointsHolder;
	private Transform firstWaypoint;
	private bool reverse;
	private float rotationAdjustment = 6;
	public BotWheel[] botWheels;

	private Transform lineDestination;
	private Transform lineStart;

	private bool drive;

	/// <summary>
	/// The large start value means the first "moving away" test after a waypoint switch cannot
	/// trigger.
	/// </summary>
	private float oldDistance = 1000;

	private float stopTime;
	private float currentDistance;

	private Vector3 initialPoz;
	private Quaternion initialRotation;

	private float valueToMove;

	public void InitializeBot(Transform _waypointsHolder, Transform _firstWaypoint, bool _reverse){

		waypointsHolder = _waypointsHolder;
		firstWaypoint = _firstWaypoint;
		reverse = _reverse;

		initialPoz = gameObject.transform.position;
		initialRotation = gameObject.transform.rotation;

		ChangeSpeed ();

		// The index is the part of the waypoint name after its first nine characters; if that
		// fails to parse it stays 0.
		int.TryParse (firstWaypoint.name.Substring (9, firstWaypoint.name.Length-9), out currentWaypoint);
		target = firstWaypoint;

		lineDestination = transform.FindChild ("LineDestination");
		lineStart = transform.FindChild ("LineStart");

		drive = true;

		if(LevelManager.Instance.isConvoiLevel == false){  
			// The repeat interval in seconds is the speed at this moment, so a speed of 7 picks a
			// new random speed every 7 s after a 5 s delay.
			InvokeRepeating ("ChangeSpeed", 5, speed);
		}

	}

	void FixedUpdate () {
		if(LevelManager.Instance.startGame == true && LevelManager.Instance.timeManager.GetPause() == false){

			if (drive == true) {

				if (Physics.Linecast (lineStart.position, lineDestination.position, 1 << LayerMask.NameToLayer ("Car")) == false) {

					Debug.DrawLine (lineStart.position, lineDestination.position, Color.green);

					stopTime = 0;

					if(LevelManager.Instance.isConvoiLevel == true){

						// Convoy bots gain 1 unit per second of speed each second, capped at
						// speed.
						currentSpeed += Time.deltaTime;

						if(currentSpeed > speed){ currentSpeed = speed;}

						valueToMove = currentSpeed * Time.deltaTime;

					}else {
						valueToMove = speed * Time.deltaTime;
					}

					transform.Translate(0, 0, valueToMove);
				
					targetRotation = Quaternion.LookRotation(target.position - transform.position, Vector3.up);
					transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, rotationSpeed * Time.deltaTime);
			
					for (int i=0;i< botWheels.Length;i++){	

						// Degrees turned are distance over circumference times 360, so moving 0.1
						// with radius 0.5 turns about 11.5 degrees.
						botWheels[i].wheelGraphics.Rotate(Vector3.right, ((360*valueToMove)/(2*Mathf.PI*botWheels[i].wheelRadius)));
				
					}
				
					currentDistance = Vector3.Distance(transform.position, target.position);

					// Within 1 unit the bot switches targets. Within 3 units it switches once the
					// distance starts growing, because by then it has passed its closest point.
					if(currentDistance < 1f){ ChangeWaypoint(); }
					else if(currentDistance < 3f){

						if(currentDistance > oldDistance){ ChangeWaypoint();}
						else{ oldDistance = currentDistance;}

					}else{ oldDistance = currentDistance; }

				} else {

					Debug.DrawLine (lineStart.position, lineDestination.position, Color.red);
					drive = false;
					Invoke ("ResumeDriving", 0.05f);
				}

			} else {

				stopTime += Time.deltaTime;

				// Logs the bot's name and restarts the count each time it has stayed stopped for
				// over 10 seconds.
				if (stopTime > 10) {
					Debug.Log ("DISTRUS " + gameObject.name);
					stopTime = 0;
				}
			}			
		}
	}

	void ResetBot(){ 
		gameObject.transform.position = initialPoz;
		gameObject.transform.rotation = initialRotation;

		int.TryParse (firstWaypoint.name.Substring (9, firstWaypoint.name.Length-9), out currentWaypoint);
		target = firstWaypoint;
	}

	void ResumeDriving(){

		drive = true;
		// Each resume cuts speed by 10% and rescales turning, so 8 becomes 7.2 with rotationSpeed
		// 43.2.
		speed = speed * 0.9f;
		rotationSpeed = speed * rotationAdjustment; 

	}

	void ChangeSpeed(){
		
		if(LevelManager.Instance.isConvoiLevel == false){  
			// The int overload excludes the max, so speed is a whole number from 5 to 9.
			speed = Random.Range (5, 10);
		}else{
			speed = 10;
		}

		rotationSpeed = speed * rotationAdjustment;
	}

	void ChangeWaypoint(){
		oldDistance = 1000;

		if(reverse == true){ currentWaypoint--; }
		else{ currentWaypoint++; }

		// Wraps in both directions so the path loops.
		if(currentWaypoint >= waypointsHolder.childCount){ currentWaypoint = 0; }
		if(currentWaypoint < 0){ currentWaypoint = waypointsHolder.childCount-1; }

		for(int i=0; i < waypointsHolder.childCount; i++){

			// Takes the first child whose name contains the index digits.
			if(waypointsHolder.GetChild(i).name.Contains(currentWaypoint.ToString())){

				target = waypointsHolder.GetChild(i);

				break;
			}
		}
	}

	void StopBot(float resumeTime){
		
		// The guard stops repeated OnCollisionStay calls from scheduling more resumes while the
		// bot is stopped.
		if(drive == true){ 
			drive = false;
			Invoke ("ResumeDriving", resumeTime);
		}
	}

	void OnCollisionEnter(Collision other){ StopBot (5f); }
	void OnCollisionStay(Collision other){ StopBot (5f); }

	void OnDrawGizmos(){

		for (int i = 0; i < botWheels.Length; i++) {

			if (botWheels[i].hideRadius == false) {
				Gizmos.DrawWireSphere (botWheels [i].wheelGraphics.position, botWheels [i].wheelRadius);
			}

		}


	}


}
