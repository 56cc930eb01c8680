/*
 * Confirms buying the upgrade picked in the parent UpgradesController. Start shows that upgrade's
 * price; Buy closes the popup and calls UpdateUpgrades, which pays for and applies it; Cancel only
 * closes.
 */
using UnityEngine;

public class BuyPopUp : GenericPopup 
{


	public override void Start()
	{
		base.Start();

		// GetUpgradePrice reads the parent's clickedUpgrade, so ChangeUpgrade must have set it
		// before this popup is loaded.
		GameObject.Find("BuyPopupInfoText").GetComponent<TextMesh>().text = parent.GetComponent<UpgradesController>().GetUpgradePrice().ToString();
	}

	public override void PerformClickActions(GameObject button)
	{
		base.PerformClickActions(button);
		
		if(button.name == AllButtons.BuyButton_BuyPopup.ToString())
		{
			soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
			
			//one way or another, we destroy the popup here
			DisablePopup();
			ClosePopup();
			
			parent.GetComponent<UpgradesController>().UpdateUpgrades();
		}
		
		if(button.name == AllButtons.CancelButton_BuyPopup.ToString())
		{
			soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
			ClosePopup();
		}
	}
	
	void Update()
	{
		transform.localScale = GameObject.Find(gameStatus.GetCurrentInterface()).transform.localScale;
	}
}
