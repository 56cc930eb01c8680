/*
 * Points an arrow at the next parking spot and hides it when that spot is in view or close. Each
 * frame, until all parkings are reached, Update moves the arrow to an offset from "ArrowToWatch"
 * and aims it. CheckDistance then toggles every child renderer and raises onStatusArrow with the
 * hidden flag. It reads the position and target set by the two earlier steps, so that order must
 * stay.
 */
using UnityEngine;

public class ArrowManager : MonoBehaviour {


	private Transform arrowRelativePosition;
	private Vector3 target;
	private CheckParking checkParking;
	private GameObject parkingToGo;
	private Transform rayDestination;

	internal bool statusArrow;
	Component[] arrows;

	public delegate void StatusArrow(bool arrowHidden);
	
	public event StatusArrow onStatusArrow;
	
	/// <summary>
	/// Fires on every show or hide call, so listeners hear it each frame, not only when the state
	/// changes.
	/// </summary>
	private void TriggerStatusArrowEvent(bool arrowHidden){
		if (onStatusArrow != null) {
			onStatusArrow (arrowHidden);
		}
	}

	void Start(){
		checkParking  = GameObject.Find ("LevelScripts").GetComponent<CheckParking> ();
		rayDestination = GameObject.Find ("ToRay").transform;
		arrows = GetComponentsInChildren<Renderer> ();
	}

	void Update () {

		// A reached count equal to the total ends all arrow work, and it also keeps the
		// parkingPosition index below in range.
		if (checkParking.currentNrParking == checkParking.nrOfParkings)
			return;
		ArrowPosition (LevelManager.Instance.truckProperties.cameraProperties.offsetArrowY, LevelManager.Instance.truckProperties.cameraProperties.offsetArrowZ);
		UpdateArrow ();
		CheckDistance ();

	}

	private void UpdateArrow(){
		parkingToGo = checkParking.parkingPosition [checkParking.currentNrParking];
		// Using the arrow's own height makes LookAt turn it only around the vertical axis.
		target = new Vector3 (parkingToGo.transform.position.x, this.transform.position.y, parkingToGo.transform.position.z);
		this.gameObject.transform.LookAt (target);
	}

	private void ArrowPosition(float offsetY, float offsetZ){
		arrowRelativePosition = GameObject.Find ("ArrowToWatch").transform;
		this.gameObject.transform.position = new Vector3 (arrowRelativePosition.position.x, arrowRelativePosition.position.y + offsetY, arrowRelativePosition.position.z + offsetZ);

	}

	private void CheckDistance(){

		Vector2 posTruckFlat = new Vector2 (arrowRelativePosition.position.x, arrowRelativePosition.position.z);
		Vector2 posParking = new Vector2 (parkingToGo.transform.position.x, parkingToGo.transform.position.z);


		Ray ray = new Ray (this.transform.position, rayDestination.position - this.transform.position);
		float distance = Vector3.Distance (rayDestination.position, this.transform.position);

		Debug.DrawRay (ray.origin , ray.direction * distance, Color.blue);
		RaycastHit hit;
		
		// Shift binds tighter than |, so both layers are in the mask. The ray stops at the "ToRay"
		// object; a Parking hit hides the arrow and a hit on the other layer shows it.
		if (Physics.Raycast (ray, out hit, distance, 1 << LayerMask.NameToLayer ("DamageObjects") | 1 << LayerMask.NameToLayer ("Parking"))) {

			if(LayerMask.LayerToName(hit.collider.gameObject.layer) == "Parking"){ 

				DisableSpriteRendere();

			}else{

				EnableSpriteRendere();

			}

			Debug.DrawLine (ray.origin, hit.point, Color.red);

		} else if(Vector2.Distance(posParking, posTruckFlat) < 10){
		
			// With nothing hit, the arrow hides within 10 units measured in x and z only. For
			// example, a truck at (0,0) and parking at (6,8) are exactly 10 apart, so the arrow
			// still shows.
			DisableSpriteRendere();

		}else{

			EnableSpriteRendere();

		}

	}


	private void DisableSpriteRendere(){

			statusArrow = true;

			foreach (Renderer _renderer in arrows) {
					_renderer.enabled = false;
			}
				TriggerStatusArrowEvent(statusArrow);
	}

	private void EnableSpriteRendere(){ 
	
			statusArrow = false;
			foreach (Renderer _renderer in arrows) {
					_renderer.enabled = true;
			}

			TriggerStatusArrowEvent(statusArrow);
	}

	
}
