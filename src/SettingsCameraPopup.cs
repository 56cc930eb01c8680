/*
 * Lets the player tune the in-game camera's distance, height and rotation. Button presses arrive
 * through inputManager.onButtonPressed, which is hooked in Start and unhooked in DisablePopup.
 * Each press nudges either the forward or the reverse value in cameraPropertiesSaves, depending on
 * which camera is active. Clicks close the popup or reset the values, and edits are stored in game
 * status for the current car and saved only when ClosePopup runs.
 */
using UnityEngine;



public class SettingsCameraPopup : GenericPopup {


	public override void Start(){
		base.Start ();

		inputManager.onButtonPressed += HandleOnButtonPressed;	
	}

	public override void DisablePopup(){

		base.DisablePopup ();
		inputManager.onButtonPressed -= HandleOnButtonPressed;		

	}

	/// <summary>
	/// Steps are 0.05 for distance and height and 0.5 for rotation; the calls below set which
	/// helper and sign each button name maps to.
	/// </summary>
	private void HandleOnButtonPressed(GameObject button, Vector2 position){
		Debug.Log ("HandleOnButtonDown");
		if (button.name == AllButtons.DistanceButtonNegativ_SettingsCamera_Popup.ToString ()) {
			Debug.Log ("DistanceBUttonNegativ");
			ChangeHeight (.05f);
		}
		if (button.name == AllButtons.DistanceButtonPositiv_SettingsCamera_Popup.ToString ()) {
			Debug.Log ("DistanceButtonPositiv");
			ChangeHeight (-.05f);
		}
		if (button.name == AllButtons.HeightButtonPositiv_SettingsCamera_Popup.ToString ()) {
			Debug.Log ("HeightButtonPositiv");
			ChangeDistance (-.05f);
		}
		if (button.name == AllButtons.HeightButtonNegativ_SettingsCamera_Popup.ToString ()) {
			Debug.Log ("HeightBUttonNegativ");
			ChangeDistance (.05f);
		}
		if (button.name == AllButtons.RotationButtonPositiv_SettingsCamera_Popup.ToString ()) {
			ChangeRotation (.5f);
		}
		if (button.name == AllButtons.RotationButtonNegativ_SettingsCamera_Popup.ToString ()) {
			ChangeRotation (-.5f);
		}
	}

	public override void PerformClickActions(GameObject button){

		// Resumes the game and re-enables player input before closing, since ClosePopup then
		// stores and saves the camera values.
		if (button.name == AllButtons.CloseButton_SettingsCamera_Popup.ToString ()) {

			soundManager.AddFxSound (SoundNames.ButtonGeneric);
			LevelManager.Instance.ResumeGame();

		LevelManager.Instance.playerGo.GetComponent<PlayerInputController>().OnEnable();
			ClosePopup ();
		}
		if (button.name == AllButtons.ResetButton_SettingsCamera_Popup.ToString ()) {
			Debug.Log ("ResetButton");
			soundManager.AddFxSound (SoundNames.ButtonGeneric);

			// Restores all six forward and reverse values from the current car's initial
			// properties; nothing is saved until the popup closes.
			LevelManager.Instance.inGameCameraManager.cameraPropertiesSaves.distance = gameStatus.GetInitialCameraProperties(LevelManager.Instance.currentCar).distance;
			LevelManager.Instance.inGameCameraManager.cameraPropertiesSaves.reverseDistance = gameStatus.GetInitialCameraProperties(LevelManager.Instance.currentCar).reverseDistance;
			LevelManager.Instance.inGameCameraManager.cameraPropertiesSaves.height = gameStatus.GetInitialCameraProperties(LevelManager.Instance.currentCar).height;
			LevelManager.Instance.inGameCameraManager.cameraPropertiesSaves.reverseHeight = gameStatus.GetInitialCameraProperties(LevelManager.Instance.currentCar).reverseHeight;
			LevelManager.Instance.inGameCameraManager.cameraPropertiesSaves.rotation = gameStatus.GetInitialCameraProperties(LevelManager.Instance.currentCar).rotation;
			LevelManager.Instance.inGameCameraManager.cameraPropertiesSaves.rotationReverse = gameStatus.GetInitialCameraProperties(LevelManager.Instance.currentCar).rotationReverse;


		}
	
	}

	private void ChangeDistance(float amount){
	
		// backCameraIsActive selects the reverse set, so a step only changes the camera currently
		// in use.
		if (LevelManager.Instance.inGameCameraManager.backCameraIsActive == false) {
			LevelManager.Instance.inGameCameraManager.cameraPropertiesSaves.distance += amount;
		} else {
			LevelManager.Instance.inGameCameraManager.cameraPropertiesSaves.reverseDistance += amount;
		}
	}

	private void ChangeHeight(float amount){
	
		if (LevelManager.Instance.inGameCameraManager.backCameraIsActive == false) {
			LevelManager.Instance.inGameCameraManager.cameraPropertiesSaves.height += amount;
		} else {
			LevelManager.Instance.inGameCameraManager.cameraPropertiesSaves.reverseHeight += amount;
		}
	}

	void Update(){
	
		// Matches scale to the interface object named by game status, looked up by name each
		// frame.
		this.transform.localScale = GameObject.Find(gameStatus.GetCurrentInterface()).transform.localScale;
	}

	private void ChangeRotation(float amount){
	
		if (LevelManager.Instance.inGameCameraManager.backCameraIsActive == false) {
			LevelManager.Instance.inGameCameraManager.cameraPropertiesSaves.rotation += amount;
		} else {
			LevelManager.Instance.inGameCameraManager.cameraPropertiesSaves.rotationReverse += amount;
		}
	}




	public override void ClosePopup(){

	
		// Runs the base close first, then stores the edited values for the current car and saves
		// them.
		base.ClosePopup();
		gameStatus.SetCameraProperties (LevelManager.Instance.inGameCameraManager.cameraPropertiesSaves, LevelManager.Instance.currentCar);
		gameStatus.SaveGameStatus();

	}


}
