/*
 * Shows an information message with one close button. Its text is chosen from the name of the
 * object that opened it.
 */
using UnityEngine;

public class ConfirmationPopup : GenericPopup {
	private TextMesh popupText;
	public override void Start()
	{
		base.Start();

		popupText = GameObject.Find("ConfirmationPopupInfoText").GetComponent<TextMesh>();

		// A parent whose name contains "Upgrades" gets the need-upgrade message.
		// UpgradesController loads this popup when Play is pressed before the required upgrade is
		// selected. Any other parent gets the consumer message.
		if(parent.name.Contains("Upgrades"))
		{
			popupText.text = textManager.GetText(TextIds.youNeedUpgrade_id.ToString());
		}
		else
		{
			popupText.text = textManager.GetText(TextIds.congratsForBeingAConsumer_id.ToString());
		}
	}

	public override void PerformClickActions(GameObject button)
	{
		base.PerformClickActions(button);
		
		if(button.name == AllButtons.CloseButton_ConfirmationPopup.ToString())
		{
			soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
			
			//one way or another, we destroy the popup here
			ClosePopup();
			
		}
	}

	void Update()
	{
		transform.localScale = GameObject.Find(gameStatus.GetCurrentInterface()).transform.localScale;
	}
}
