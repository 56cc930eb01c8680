/*
 * Handles a failed level by offering a restart or a return to level selection. Start caches the
 * selected level and records this object's name as the last popup. Both buttons hide the banner,
 * request an interstitial and play a click sound. They then close and disable the popup and hook a
 * one-shot handler onto the loader's onPopupWasClosed event, which loads either the "Level" scene
 * for the cached number or the SelectLevel interface in MainScene.
 */
using UnityEngine;

public class InGameLevelFailedPopup : GenericPopup {
    int selectedLevel;

    public override void Start () {
        base.Start ();
        selectedLevel = gameStatus.GetSelectedLevel ();
        // RefillPopUp reads the last popup name back in its CloseRefill to reopen the matching
        // popup.
        gameStatus.SetLastPopUp (gameObject.name);
    }

    public override void PerformClickActions(GameObject button)
    {
        if (button.name == AllButtons.RestartLevelButton_InGameLevelFailedPopup.ToString()) {

            Singleton<GameManager>.Instance.GetAdsManager().HideBanner();
            Singleton<GameManager>.Instance.GetAdsManager().ShowInterstitial();
            soundManager.AddFxSound(SoundNames.ButtonGeneric,false);
            ClosePopup();
            DisablePopup();
            // The restart waits for the loader's close event instead of loading at once.
            loader.onPopupWasClosed += LoadRestartedLevel;
            Debug.Log ("Restart Level");
        }
        if(button.name==AllButtons.MenuButton_InGameLevelFailedPopup.ToString()){
            Singleton<GameManager>.Instance.GetAdsManager().HideBanner();
            Singleton<GameManager>.Instance.GetAdsManager().ShowInterstitial();
            soundManager.AddFxSound(SoundNames.ButtonGeneric,false);
            OpenMenu();
        }
    }

    void Update () {
        transform.localScale = GameObject.Find (gameStatus.GetCurrentInterface ()).transform.localScale;
    }


    void OpenMenu(){
        ClosePopup();
        DisablePopup();
        loader.onPopupWasClosed += LoadMenu;
    }
    
    void LoadMenu(GameObject parent){
        loader.onPopupWasClosed -= LoadMenu;
        loader.LoadInterfaceInNewScene(SceneNames.MainScene.ToString(),GUIInterfaceNames.SelectLevel.ToString(),true, LoadingDirection.RightToLeft,LoadingGraphics.LoadingPrefab.ToString());
    }

    void LoadRestartedLevel(GameObject parent) {
        loader.onPopupWasClosed -= LoadRestartedLevel;
        // For example, a selectedLevel of 7 loads the scene "Level7". The handler is removed first
        // so that it fires only once.
        loader.LoadNewScene ("Level" + selectedLevel, true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString ()); }

    public override void BackButtonPresssed(){
        OpenMenu();
    }

}
