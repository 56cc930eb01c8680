/*
 * Ends a failed special level. Start caches the selected level and destroys the in-game menu and
 * camera settings popups when they exist. The menu button and the back button both go through
 * OpenMenu, which may relock the level before closing the popup. OpenMenu then defers the
 * SelectLevel load to the loader's onPopupWasClosed event.
 */
using UnityEngine;

public class InGameLevelSpecialFailedPopUp : GenericPopup {
    int selectedLevel;

    public override void Start () {
        base.Start ();
        selectedLevel = gameStatus.GetSelectedLevel ();
        if (GameObject.Find ("InGameMenu_Popup")) {
            Destroy (GameObject.Find ("InGameMenu_Popup"));
        }
        if (GameObject.Find ("SettingsCamera_Popup")) {
            Destroy (GameObject.Find ("SettingsCamera_Popup"));
        }
    }


    public override void PerformClickActions(GameObject button){
        if(button.name==AllButtons.MenuButton_InGameLevelFailedPopup.ToString()){
           
            // The ads are reached through the AdvertisementManager singleton directly, not through
            // GameManager.GetAdsManager as in the other popups.
            Singleton<AdvertisementManager>.Instance.HideBanner();
            Singleton<AdvertisementManager>.Instance.ShowInterstitial();
            soundManager.AddFxSound(SoundNames.ButtonGeneric,false);
            OpenMenu();
        }
    }

    void Update () {
        transform.localScale = GameObject.Find (gameStatus.GetCurrentInterface ()).transform.localScale;
    }


    void OpenMenu(){
        // The cached level is relocked only when the current level is special and gameStatus
        // reports that all levels are locked; otherwise its lock state is left alone. The check
        // runs before the popup closes and the menu loads.
        if (Singleton<LevelManager>.Instance.isSpecialLevel && gameStatus.GetIsAllLocked ()) {
            gameStatus.SetLockedLevelStatus(true,selectedLevel);
        }
        ClosePopup();
        DisablePopup();
        loader.onPopupWasClosed+=LoadMenu;
    }
    
    void LoadMenu(GameObject parent){
        loader.onPopupWasClosed-=LoadMenu;
        loader.LoadInterfaceInNewScene(SceneNames.MainScene.ToString(),GUIInterfaceNames.SelectLevel.ToString(),true, LoadingDirection.RightToLeft,LoadingGraphics.LoadingPrefab.ToString());
    }


    public override void BackButtonPresssed(){
        OpenMenu();
    }

}
