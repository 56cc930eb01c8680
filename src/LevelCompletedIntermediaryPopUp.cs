/*
 * Shows an intermediate result after a completed level. Start writes the star count and the coins
 * earned from LevelManager into the StarsText and CashText meshes. The next-level button destroys
 * the popup at once and loads the "Level" scene for the cached level without waiting for any close
 * event.
 */
using UnityEngine;

public class LevelCompletedIntermediaryPopUp : GenericPopup {
    TextMesh starsShow;
    int selectedLevel;
    TextMesh cashText;

    public override void Start () {
        base.Start ();
        selectedLevel = gameStatus.GetSelectedLevel ();
        starsShow = GameObject.Find ("StarsText").GetComponent<TextMesh> ();
        // For example, 3 stars and 120 coins give "You earned 3 stars" and "Cash earned: 120".
        starsShow.text = "You earned " + Singleton<LevelManager>.Instance.numberOfStars + " stars";
        cashText = GameObject.Find ("CashText").GetComponent<TextMesh> ();
        cashText.text = "Cash earned: " + Singleton<LevelManager>.Instance.coinsToShowOnLevelComplete;
    }

    public override void PerformClickActions(GameObject button) {
        base.PerformClickActions(button);
        if (button.name == AllButtons.NextLevelButton_LevelCompletedIntermediary_Popup.ToString ()) {
            soundManager.AddFxSound (SoundNames.ButtonGeneric, false);
            // Unlike the other popups, this one destroys itself and loads immediately instead of
            // waiting for onPopupWasClosed.
            DestroyPopup ();
            print ("selectedLevel" +selectedLevel);
            // selectedLevel comes from Start, so the scene loaded is the level gameStatus held
            // when the popup opened.
            loader.LoadNewScene ("Level" + selectedLevel, true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString ()); 
        }
    }

    void Update () {
        transform.localScale = GameObject.Find (gameStatus.GetCurrentInterface ()).transform.localScale;
    }
}
