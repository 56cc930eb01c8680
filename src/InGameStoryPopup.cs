/*
 * Shows the story text for the current level. Start looks up the text id built from the level
 * number and fits that text into the StoryInLevel mesh. The popup slides in by tweening from y 195
 * to 200 and calls EnablePopup when the move ends. Closing tweens it back to 195 and calls
 * DestroyPopup. Each frame the popup is pinned above a bottom anchor kept at the lower edge of the
 * screen.
 */
using UnityEngine;

public class InGameStoryPopup : GenericPopup {
    public GameObject bottom;
    TextMesh storyInLevel;
    int selectedLevel;

    public override void Start () {
        base.Start ();
        selectedLevel = gameStatus.GetSelectedLevel ();
        storyInLevel = GameObject.Find ("StoryInLevel").GetComponent<TextMesh> ();

        // For example, level 3 looks up "storyInLevel3_id".
        textManager.GetTextToMatchCollider ("storyInLevel"+selectedLevel+"_id", storyInLevel);

    }

    public override void InitialAnimation () {
        transform.position = new Vector3 (0, 195, 0);
        // The start position is set first, so the tween always runs from y 195 to y 200.
        tween.MakeTween (MoveTween.MoveTo, gameObject, 0, 200, 0, timeForTween, iTween.EaseType.linear, false, "EnablePopup", gameObject, 0, string.Empty);
    }

    void Update () {
        if (bottom) {
            // Screen point (0, 0), converted through the popup camera, gives the world y of the
            // bottom screen edge. The anchor takes that y and keeps its own x and z.
            Vector3 bottomScreenPosition = GeneralFunctions.ScreenToWorld (new Vector2 (0, 0), CameraManager.popupCamera);
            bottom.transform.position = new Vector3 (bottom.transform.position.x, bottomScreenPosition.y, bottom.transform.position.z);

            // The popup sits 3.48 units times its y scale above the anchor, so the offset grows
            // with scale; a scale of 2 places it 6.96 units higher.
            transform.position = new Vector3 (bottom.transform.position.x, bottom.transform.position.y + (3.48f) * transform.localScale.y, bottom.transform.position.z);
        }
        transform.localScale = GameObject.Find("InGameInterface").transform.localScale;
    }

    public override void PerformClickActions(GameObject button) {
        if (button.name == AllButtons.CloseButton_StoryPopUp.ToString ()) {
            Singleton<AdvertisementManager>.Instance.ShowBanner();
            soundManager.AddFxSound (SoundNames.ButtonGeneric, false);
            ClosePopup ();
        }
    }

    public override void ClosePopup () {
        // This replaces the base close: the popup slides back down, destroys itself through the
        // DestroyPopup tween callback and plays the whoosh sound.
        tween.MakeTween (MoveTween.MoveTo, gameObject, 0, 195, 0, timeForTween, iTween.EaseType.linear, false, "DestroyPopup", gameObject, 0, string.Empty);
        soundManager.AddFxSound (SoundNames.WhoosOut, false);
    }
}
