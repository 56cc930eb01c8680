/*
 * Asks the player to confirm a delete. Yes closes the popup and then calls ConfirmDelete on the
 * parent's SelectCharacterController; Cancel only closes it.
 */
using UnityEngine;

public class AreYouSurePopup : GenericPopup 
{

	public override void PerformClickActions(GameObject button)
	{
		base.PerformClickActions(button);
		
		if(button.name == AllButtons.YesButton_AreYouSurePopup.ToString())
		{
			soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
			DisablePopup();
			ClosePopup();
			parent.GetComponent<SelectCharacterController>().ConfirmDelete();
			
		}
		
		if(button.name == AllButtons.CancelButton_AreYouSurePopup.ToString())
		{
			soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
			ClosePopup();
		}
	}
	
	
	/// <summary>
	/// Every frame this copies the scale of the current interface object, found by its name, so the
	/// popup stays matched to it.
	/// </summary>
	void Update()
	{
		transform.localScale = GameObject.Find(gameStatus.GetCurrentInterface()).transform.localScale;
	}
	
}
