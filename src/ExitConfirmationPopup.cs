/*
 * Asks whether to quit. Yes plays the click sound and quits the application; No closes the popup.
 */
using UnityEngine;

public class ExitConfirmationPopup : GenericPopup 
{
	
	public override void PerformClickActions(GameObject button)
	{
		base.PerformClickActions(button);
		
		if(button.name == AllButtons.YesButton_ConfirmationPopup.ToString())
		{
			soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
			Application.Quit();
		}
		
		if(button.name == AllButtons.NoButton_ConfirmationPopup.ToString())
		{
			soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
			ClosePopup();
		}
	}
	
	
	/// <summary>
	/// Keeps the popup at the current interface's scale each frame.
	/// </summary>
	void Update()
	{
		transform.localScale = GameObject.Find(gameStatus.GetCurrentInterface()).transform.localScale;
	}
	
}
