/*
 * Lets the player choose between steering-wheel and arrow controls. Start reads the saved choice
 * and shows it. Clicking either option stores and saves it through game status, raises
 * onChangeControl for listeners and refreshes the check icons and label colours.
 */
using UnityEngine;

public class TutorialPopUp : GenericPopup {

	GameObject wheelCheckIcon;
	GameObject arrowsCheckIcon;

	private bool isSteeringWheel;

	public TextMesh steeringWheel;
	public TextMesh arrows;

	public delegate void ChangeControl();

	public event ChangeControl onChangeControl;

	public void TriggerChangeControlEvent(){
		if (onChangeControl != null) {
			onChangeControl ();
		}
	}

	public override void Start(){
		base.Start();

		// Game status holds the choice as a bool, with true meaning steering wheel.
		isSteeringWheel = gameStatus.GetCurrentControl();
		wheelCheckIcon = GameObject.Find ("Button_CheckIcon_SteeringWheel");
		arrowsCheckIcon = GameObject.Find ("Button_CheckIcon_Arrows");
		CheckState ();

	}

	void Update(){
		// Scale follows the "InGameInterface" object, looked up by name each frame.
		this.transform.localScale = GameObject.Find ("InGameInterface").transform.localScale;
	}

	public override void PerformClickActions(GameObject button){

		// Base handling runs first for every button.
		base.PerformClickActions (button);

		if(button.name == AllButtons.CloseButton_Tutorial_Popup.ToString()){
			DisablePopup();
			soundManager.AddFxSound (SoundNames.ButtonGeneric);
			ClosePopup ();
		}

		if (button.name == AllButtons.Button_CheckBG_SteeringWheel.ToString())
		{
			isSteeringWheel = true;
			soundManager.AddFxSound (SoundNames.ButtonGeneric);
			gameStatus.SetCurrentControl(isSteeringWheel);
			gameStatus.SaveGameStatus();
			TriggerChangeControlEvent ();
			CheckState ();
		}

		if (button.name == AllButtons.Button_CheckBG_Arrows.ToString())
		{
			soundManager.AddFxSound (SoundNames.ButtonGeneric);
			isSteeringWheel = false;
			CheckState ();
			gameStatus.SetCurrentControl(isSteeringWheel);
			gameStatus.SaveGameStatus();
			TriggerChangeControlEvent ();
		}

	}

	private void CheckState(){
		// Only the selected option's check icon is active. That icon and its label turn green
		// while the other option's turn white.
		if (isSteeringWheel == true) {
			wheelCheckIcon.SetActive (true);
			arrowsCheckIcon.SetActive (false);
			arrowsCheckIcon.GetComponent<SpriteRenderer> ().color = Color.white;
			arrows.color = Color.white;
			wheelCheckIcon.GetComponent<SpriteRenderer> ().color = Color.green;
			steeringWheel.color = Color.green;
		} else {
			wheelCheckIcon.SetActive (false);
			arrowsCheckIcon.SetActive (true);
			arrowsCheckIcon.GetComponent<SpriteRenderer> ().color = Color.green;
			arrows.color = Color.green;
			wheelCheckIcon.GetComponent<SpriteRenderer> ().color = Color.white;
			steeringWheel.color = Color.white;
		}
	}
}
