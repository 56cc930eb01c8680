/*
 * Asks the player to rate the game. Start removes the Never option while the current level is
 * below 10. Each button logs a design event, disables the parent's SelectLevelController
 * interface, saves game status and closes the popup. Rate first opens a store page, and Rate and
 * Never both set neverShowRate in the saved properties.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class RatePopup : GenericPopup {

    public override void Start () {
        base.Start ();
        // For example, at current level 9 the Never holder is destroyed, and at level 10 it stays.
        if (gameStatus.GetCurrentLevel () < 10) {
            Destroy (GameObject.Find ("NeverButtonHolder"));
        }

    }

    // Update is called once per frame
    void Update () {
        transform.localScale = GameObject.Find (gameStatus.GetCurrentInterface ()).transform.localScale;

    }

    public override void PerformClickActions(GameObject button){
        base.PerformClickActions(button);
        if (button.name ==AllButtons.RateButton_BuyPopup.ToString ()) {
            // A GameManager flag chooses which of the two store app URIs is opened.
            if (Singleton<GameManager>.Instance.amazon) {
                
                Application.OpenURL ("amzn://apps/android?p=com.qualelix.trucking3d");
            } else {
                
                Application.OpenURL ("market://details?id=com.qualelix.trucking3d");
            }

            GameAnalytics.NewDesignEvent("RatePopup:Rate"); 
            // parent must carry a SelectLevelController, so this popup expects to be opened over
            // the level select screen.
            parent.GetComponent<SelectLevelController> ().DisableInterface ();
            gameStatus.savedProperties.neverShowRate=true;
            gameStatus.SaveGameStatus();
            ClosePopup ();
        }
        if (button.name ==AllButtons.LaterButton_BuyPopup.ToString ()) {
            parent.GetComponent<SelectLevelController> ().DisableInterface ();
            GameAnalytics.NewDesignEvent("RatePopup:Later"); 
            // Later saves without setting neverShowRate, so that flag keeps its earlier value.
            gameStatus.SaveGameStatus();
            ClosePopup ();

        }

        if (button.name ==AllButtons.NeverButton_BuyPopup.ToString ()) {
            parent.GetComponent<SelectLevelController> ().DisableInterface ();
            GameAnalytics.NewDesignEvent("RatePopup:Never"); 
            gameStatus.savedProperties.neverShowRate=true;
            gameStatus.SaveGameStatus();
            ClosePopup ();
        }

    }
}
