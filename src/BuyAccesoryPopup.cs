/*
 * Handles an upgrade the player cannot afford. The shop button closes the popup and loads the Shop
 * interface in MainScene; the level select button only closes it.
 */
using UnityEngine;

public class BuyAccesoryPopup : GenericPopup
{


	public override void PerformClickActions (GameObject button)
	{
		base.PerformClickActions (button);
		if(button.name == AllButtons.ShopButton_BuyAccesoryPopup.ToString())
		{
			
			soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
			DisablePopup();
			ClosePopup();
			loader.LoadInterfaceInNewScene(SceneNames.MainScene.ToString(), GUIInterfaceNames.Shop.ToString(),true,LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString());
			
		}
		
		if(button.name == AllButtons.LevelSelectButton_BuyAccesoryPopup.ToString())
		{
			
			soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
			DisablePopup();
			ClosePopup();
			
		}
	}
	
	
	/// <summary>
	/// Every frame this copies the scale of the current interface, looked up by its object name.
	/// </summary>
	void Update()
	{
		transform.localScale = GameObject.Find(gameStatus.GetCurrentInterface()).transform.localScale;
	}
}
