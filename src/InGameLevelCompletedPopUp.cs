/*
 * Shows the result of a finished level. On Start it reads the star count, coin amount and level
 * flags from the LevelManager singleton and writes them into scene text meshes found by name,
 * choosing the title from the kind of level and how many parkings were done. The menu and restart
 * buttons hide the banner, request an interstitial and play a click sound. They then close and
 * disable the popup and leave the scene load to a handler on the loader's onPopupWasClosed event.
 * Each handler removes itself from that event before loading, and the back button takes the same
 * path as the menu button.
 */
using UnityEngine;

public class InGameLevelCompletedPopUp : GenericPopup {
    TextMesh starsShow;
    TextMesh starsLabel;
    int selectedLevel;
    TextMesh titleText, cashText;


    public override void Start () {
        base.Start ();
        // The level number is cached here so that a restart reloads the scene named "Level" plus
        // this number.
        selectedLevel = gameStatus.GetSelectedLevel ();
        // The refill popup reads this value back to decide which popup to reopen when it closes.
        gameStatus.SetLastPopUp (gameObject.name);
        starsShow = GameObject.Find ("StarsText2").GetComponent<TextMesh> ();
        starsLabel = GameObject.Find ("StarsText1").GetComponent<TextMesh> ();
        
        // The number is written the same way in both branches; only the label changes. Exactly 1
        // star uses the singular text id, and any other count, such as 0 or 3, uses the plural
        // one.
        if (Singleton<LevelManager>.Instance.numberOfStars != 1) {
            starsShow.text =  "" + Singleton<LevelManager>.Instance.numberOfStars;
            starsLabel.text = textManager.GetText(TextIds.stars_id.ToString());
        } else {
            starsShow.text = "" + Singleton<LevelManager>.Instance.numberOfStars;
            starsLabel.text = textManager.GetText(TextIds.star_id.ToString());
        }
        cashText = GameObject.Find ("CashText2").GetComponent<TextMesh> ();
        Debug.Log("coinsToShowOnLevelComplete"+Singleton<LevelManager>.Instance.coinsToShowOnLevelComplete);
        cashText.text = " " + Singleton<LevelManager>.Instance.coinsToShowOnLevelComplete +" $";
        titleText = GameObject.Find ("TitleText").GetComponent <TextMesh>();   
        // A level that is neither a checkpoint level nor a last-hour one always gets the completed
        // title. A last-hour level gets it only when doneParkings equals nrOfParkings (4 of 4, for
        // example). A checkpoint level, or a last-hour level at 3 of 4, gets the time-out title.
        if (!Singleton<LevelManager>.Instance.isCheckPointsLevel && !Singleton<LevelManager>.Instance.isLastHourDistribution) {
            Debug.Log("Is not check point or lastHourDistribution");
            titleText.text = textManager.GetText (TextIds.missionCompleted_id.ToString ());
        } else if (Singleton<LevelManager>.Instance.isLastHourDistribution && Singleton<LevelManager>.Instance.doneParkings == Singleton<LevelManager>.Instance.checkParking.nrOfParkings) {
            titleText.text = textManager.GetText (TextIds.missionCompleted_id.ToString ());
        } else {
            titleText.text = textManager.GetText (TextIds.timesOut_id.ToString ());
            Debug.Log("Is  check point or lastHourDistribution");
        }
    }

    // Update is called once per frame
    void Update () {
        // Each frame the popup copies the scale of the interface object whose name gameStatus
        // reports as current, so it keeps the same size as that screen.
        transform.localScale = GameObject.Find (gameStatus.GetCurrentInterface ()).transform.localScale;

    }


    public override void PerformClickActions(GameObject button){
        if(button.name==AllButtons.MenuButton_InGameLevelCompletedPopup.ToString()){
            Singleton<GameManager>.Instance.GetAdsManager().HideBanner();
            Singleton<GameManager>.Instance.GetAdsManager().ShowInterstitial();
            soundManager.AddFxSound (SoundNames.ButtonGeneric, false);
            OpenMenu();
        }   
        if(button.name==AllButtons.RestartLevelButton_InGameLevelCompletedPopup.ToString()){
            Singleton<GameManager>.Instance.GetAdsManager().HideBanner();
            Singleton<GameManager>.Instance.GetAdsManager().ShowInterstitial();
            soundManager.AddFxSound (SoundNames.ButtonGeneric, false);
            ClosePopup();
            DisablePopup();
            // The level is not loaded here; LoadSelectedLevel runs only when the loader next
            // raises onPopupWasClosed.
            loader.onPopupWasClosed+=LoadSelectedLevel;
           
            
        }
    }


    void OpenMenu(){
        ClosePopup();
        DisablePopup();
        loader.onPopupWasClosed+=LoadMenu;
    }

    void LoadSelectedLevel(GameObject parent){
        // The handler unhooks itself before loading, so a later popup close cannot trigger a
        // second load.
        loader.onPopupWasClosed-=LoadSelectedLevel;
        loader.LoadNewScene("Level"+ selectedLevel, true,LoadingDirection.Default,LoadingGraphics.LoadingPrefab.ToString()); 
    }
    
    void LoadMenu(GameObject parent){
        loader.onPopupWasClosed-=LoadMenu;
        loader.LoadInterfaceInNewScene (SceneNames.MainScene.ToString(), GUIInterfaceNames.SelectLevel.ToString(), true, LoadingDirection.RightToLeft,LoadingGraphics.LoadingPrefab.ToString());

  
    }

    public override void BackButtonPresssed(){
        OpenMenu();
    }

}
