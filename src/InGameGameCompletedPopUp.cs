/*
 * End-of-game popup shown inside a level. Restart and Menu both hide the banner, show an
 * interstitial and close the popup. Each then waits for the loader's onPopupWasClosed before
 * loading either the same level again or the TitleScreen. The back button takes the restart path
 * without the ad or the sound.
 */
using UnityEngine;

public class InGameGameCompletedPopUp : GenericPopup 
{
	private int selectedLevel;
	
	
	public override void Start()
	{
		base.Start();
		// The level number is cached here because LoadRestartedlevel builds the scene name "Level"
		// + selectedLevel from it.
		selectedLevel = gameStatus.GetSelectedLevel();
		gameStatus.SetLastPopUp(gameObject.name);
	}

	public override void PerformClickActions(GameObject button)
	{
		if(button.name == AllButtons.RestartButton_InGameGameCompletedPopup.ToString())
		{
			GameManager.Instance.GetAdsManager().HideBanner();
			GameManager.Instance.GetAdsManager().ShowInterstitial();
			soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
			OpenMenu();
		}
		
		if(button.name == AllButtons.MenuButton_InGameGameCompletedPopup.ToString())
		{
			GameManager.Instance.GetAdsManager().HideBanner();
			GameManager.Instance.GetAdsManager().ShowInterstitial();
			soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
			ClosePopup();
			loader.onPopupWasClosed += LoadMenu;
		}
	}
	
	void Update()
	{
		transform.localScale = GameObject.Find(gameStatus.GetCurrentInterface()).transform.localScale;
	}

	/// <summary>
	/// Subscribes the reload to onPopupWasClosed, so the scene loads once the loader reports the
	/// popup closed. LoadRestartedlevel removes itself, so it runs once.
	/// </summary>
	void OpenMenu()
	{
		ClosePopup();
		loader.onPopupWasClosed += LoadRestartedlevel;
		DisablePopup();
	}

	void LoadRestartedlevel(GameObject parent)
	{
		loader.onPopupWasClosed -= LoadRestartedlevel;
		loader.LoadNewScene("Level" + selectedLevel, true, LoadingDirection.Default,LoadingGraphics.LoadingPrefab.ToString());
	}

	void LoadMenu(GameObject parent)
	{
		// Unsubscribes first, so a later popup close does not load the menu again.
		loader.onPopupWasClosed -= LoadMenu;
		loader.LoadInterfaceInNewScene(SceneNames.MainScene.ToString(), GUIInterfaceNames.TitleScreen.ToString(),true,LoadingDirection.RightToLeft, LoadingGraphics.LoadingPrefab.ToString());
	}

	public override void BackButtonPresssed ()
	{
		OpenMenu();
	}
}
