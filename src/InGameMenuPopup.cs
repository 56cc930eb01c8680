/*
 * Serves as the pause menu during play. On Start it records itself as the last popup and fills the
 * fuel gauge from gameStatus. Resume and the back button restart play and re-enable the in-game
 * interface. The menu and restart buttons reset the consecutive win count, close the popup, clear
 * parent and defer their load to the loader's onPopupWasClosed event. On restart, when fuel is
 * below 1, the refill popup opens instead of the level.
 */
using UnityEngine;

public class InGameMenuPopup : GenericPopup {
    int selectedLevel;
    /// <summary>
    /// Each entry is one fuel unit of the gauge; both sprites are assigned in the inspector.
    /// </summary>
    public GameObject[] fuelLines;
    public Sprite imgFuelFull;
    public Sprite imgFuelEmpty;
    
    public override void Start () {
        base.Start ();
        selectedLevel = gameStatus.GetSelectedLevel ();
        gameStatus.SetLastPopUp (gameObject.name);
        UpdateFuelLines ();
    }

    void UpdateFuelLines(){
        for (int i = 0; i < fuelLines.Length; i++) {
            Debug.Log("InGameMenuPopUp"+gameStatus.GetFuel());
            if (i < gameStatus.GetFuel ()) {
                fuelLines [i].GetComponent<SpriteRenderer> ().sprite = imgFuelFull;
            } else {

                fuelLines [i].GetComponent<SpriteRenderer> ().sprite = imgFuelEmpty;
            }

        }
    }


    public override void PerformClickActions(GameObject button){
        if(button.name==AllButtons.MenuButton_InGameMenuPopup.ToString()){
            Singleton<GameManager>.Instance.GetAdsManager().HideBanner();
            ClosePopup ();
            // Leaving the level to the menu resets the streak of consecutive wins to 0.
            gameStatus.SetTotalConsecutiveWinLevels(0);
            parent = null; 
            loader.onPopupWasClosed+=LoadMenu;
            soundManager.AddFxSound (SoundNames.ButtonGeneric, false);
            // Only a special level that gameStatus marks as done is relocked, and only while
            // gameStatus reports all levels locked.
            if (Singleton<LevelManager>.Instance.isSpecialLevel && gameStatus.GetDoneLevelStatus (selectedLevel)) {
                if (gameStatus.GetIsAllLocked ()) {
                    gameStatus.SetLockedLevelStatus (true, selectedLevel);
                }
            }
        }
        // Resume keeps the banner, shows no interstitial and needs no close event. It restarts
        // play at once and re-enables the in-game interface.
        if(button.name==AllButtons.ResumeButton_InGameMenuPopup.ToString()){
            soundManager.AddFxSound (SoundNames.ButtonGeneric, false);
            Singleton<LevelManager>.Instance.ResumeGame();
            ClosePopup();
            Singleton<LevelManager>.Instance.inGameInterface.EnableInterface(Singleton<LevelManager>.Instance.inGameInterface.gameObject);
        }
        if(button.name==AllButtons.RestartButton_InGameMenuPopup.ToString()){
            Singleton<GameManager>.Instance.GetAdsManager().HideBanner();
            soundManager.AddFxSound (SoundNames.ButtonGeneric, false);
            gameStatus.SetTotalConsecutiveWinLevels(0);
            ClosePopup();
            loader.onPopupWasClosed+=LoadRestartedLevel;
            parent=null;
        }
    }

    void LoadRestartedLevel(GameObject parent) {
        loader.onPopupWasClosed-=LoadRestartedLevel;
        // Fuel is checked when the handler runs, after the popup has closed. A fuel of 0 opens the
        // refill popup with no parent, and a fuel of 1 or more reloads the "Level" scene for
        // selectedLevel.
        if (gameStatus.GetFuel () < 1) {
            loader.LoadPopup (PopupNames.Refill_Popup.ToString (), null);
        } else {
            loader.LoadNewScene ("Level" + selectedLevel, true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString ()); 
        }
    }

    void LoadMenu(GameObject parent){
        loader.onPopupWasClosed-=LoadMenu;
          
        loader.LoadInterfaceInNewScene(SceneNames.MainScene.ToString(),GUIInterfaceNames.SelectLevel.ToString(),true, LoadingDirection.RightToLeft,LoadingGraphics.LoadingPrefab.ToString());
    }

    void Update () {
        // The scale follows the object named InGameInterface, not the current interface stored in
        // gameStatus.
        transform.localScale = GameObject.Find ("InGameInterface").transform.localScale;
    }


    public override void BackButtonPresssed(){
        // After the base back handling, the game resumes and the in-game interface is enabled
        // again, the same as the Resume button.
        base.BackButtonPresssed();
        Singleton<LevelManager>.Instance.ResumeGame();
        Singleton<LevelManager>.Instance.inGameInterface.EnableInterface(Singleton<LevelManager>.Instance.inGameInterface.gameObject);
    }
}
