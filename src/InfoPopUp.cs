/*
 * Shows a message whose text SetText fits into the ShowText mesh through the text manager's no-XML
 * path, which takes the string as given. The close button shuts the popup. When gameStatus names
 * SelectLevel as the last in-app-purchase interface, it also re-enables the buttons of that screen
 * and of the navigation bar.
 */
using UnityEngine;

public class InfoPopUp : GenericPopup {
    TextMesh showMessage;

    public override void PerformClickActions(GameObject button) {
        base.PerformClickActions(button);
        if (button.name == AllButtons.CloseButton_InfoPopUp.ToString()) {
            ClosePopup ();
            // Only a SelectLevel origin is handled here; the buttons of other screens are not
            // touched.
            if (gameStatus.GetLastInterfaceForIAP () == "SelectLevel") {
                Debug.Log ("intru si dau enable");
                GameObject.Find ("SelectLevel").GetComponent<SelectLevelController> ().EnableButtons ();
                GameObject.Find ("NavigationBar(Clone)").GetComponent<NavigationBarController>().EnableButtons ();

            }
        }
    }

    public void SetText(string message) {
        // The mesh is looked up on each call, so SetText does not depend on Start having run.
        showMessage = GameObject.Find ("ShowText").GetComponent<TextMesh> ();
        Singleton<GameManager>.Instance.GetTextmanager ().GetTextToMatchColliderNoXML (message, showMessage);
    }
    void Update () {
        transform.localScale = GameObject.Find (gameStatus.GetCurrentInterface ()).transform.localScale;
    }
}
