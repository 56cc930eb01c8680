/*
 * Shows the result of a special level and offers only a way back to level selection. On Start it
 * destroys the in-game menu and the camera settings popups when they are found, then writes the
 * coin amount from LevelManager into the CashText2 mesh. The menu button and the back button both
 * close and disable the popup and load the SelectLevel interface in MainScene once the loader
 * raises onPopupWasClosed.
 */
using UnityEngine;

public class InGameLevelSpecialCompletedPopUp : GenericPopup {
    TextMesh cashText;
    public override void Start () {
        base.Start ();
        if (GameObject.Find ("InGameMenu_Popup")) {
            Destroy (GameObject.Find ("InGameMenu_Popup"));
        }
        if (GameObject.Find ("SettingsCamera_Popup")) {
            Destroy (GameObject.Find ("SettingsCamera_Popup"));
        }
        cashText = GameObject.Find ("CashText2").GetComponent<TextMesh> ();
        // The text is a space, the coin count and " $"; for example, 250 coins shows " 250 $".
        cashText.text=" "+Singleton<LevelManager>.Instance.coinsToShowOnLevelComplete +" $";
    }


    public override void PerformClickActions(GameObject button){
        
        // Only the menu button is matched, and it is identified by the same button name the
        // regular completed popup uses.
        if(button.name==AllButtons.MenuButton_InGameLevelCompletedPopup.ToString()){
            Singleton<GameManager>.Instance.GetAdsManager().HideBanner();
            Singleton<GameManager>.Instance.GetAdsManager().ShowInterstitial();
            soundManager.AddFxSound (SoundNames.ButtonGeneric, false);
            
            OpenMenu();
        }
    }

    void Update () {
        transform.localScale = GameObject.Find (gameStatus.GetCurrentInterface ()).transform.localScale;

    }


    void OpenMenu(){
       
        ClosePopup();
        DisablePopup();
        loader.onPopupWasClosed+=LoadMenu;
    }
    
    void LoadMenu(GameObject parent){
        
        // The handler unsubscribes before loading, so a later popup close does not repeat the
        // load.
        loader.onPopupWasClosed-=LoadMenu;
        loader.LoadInterfaceInNewScene(SceneNames.MainScene.ToString(),GUIInterfaceNames.SelectLevel.ToString(),true, LoadingDirection.RightToLeft,LoadingGraphics.LoadingPrefab.ToString());
  
    }

    public override void BackButtonPresssed(){
        OpenMenu();
    }

}
