/*
 * Sells a fuel refill for coins. Buying pack5 with enough coins adds five fuel; with too few coins
 * it switches to a shortage state that offers a shop button. Start takes a snapshot of the last
 * popup and last interface names from gameStatus. CloseRefill uses them after the popup has closed
 * to reopen the in-game popup this one replaced, or to re-enable the buttons of whichever menu
 * screens exist. The close button, the back button and a successful purchase all reach CloseRefill
 * through loader.onPopupWasClosed, and CloseRefill unhooks itself first.
 */
using UnityEngine;

public class RefillPopUp : GenericPopup {
    /// <summary>
    /// These names are captured at Start so that CloseRefill sees the values as they were when this
    /// popup opened.
    /// </summary>
    string lastPopUp;
    string lastInterface;
    int selectedLevel;   
    int refillPrice;
    GameObject navigationBar;
    Color unavailableColor;
    public TextMesh watchVideoText, watchVideoReward, refilPriceText, notEnoughMoneyText;
    public GameObject shopButton, refillButton, closeButton;

    public override void Start () {
        base.Start ();
        lastPopUp = gameStatus.GetLastPopUp ();
        lastInterface = gameStatus.GetLastInterface ();
        Debug.Log("I - LastInterface: "+lastInterface +" LastPopup: "+lastPopUp);
        // A refill always costs 2000 coins.
        refillPrice = 2000;
        navigationBar = GameObject.Find ("NavigationBar(Clone)");
        // The popup starts in its normal state: the refill button is active, and the shop button
        // and the not-enough-money text are hidden.
        SwitchToFakePopup (false);
        selectedLevel = gameStatus.GetSelectedLevel ();
        Debug.Log ("Unibiller.OnPurchasesFailed");
        unavailableColor = new Color (1, 1, 1, 0.5f);
       

        Debug.Log("fuel RefillPopUp"+gameStatus.GetFuel());
    }

    void SwitchToFakePopup (bool show) {
        // Passing true switches to the shortage state: the message is visible, the shop button is
        // active and the refill button is inactive. Passing false reverses all three.
        notEnoughMoneyText.GetComponent<Renderer> ().enabled = show;
        shopButton.SetActive (show);
        refillButton.SetActive (!show);
    }

    public override void PerformClickActions(GameObject button){
        print ("Refill popUp" +button.name);
        if (button.name==AllButtons.CloseButton_RefillPopUp.ToString()) {
            soundManager.AddFxSound (SoundNames.ButtonGeneric, false);
            ClosePopup();
            loader.onPopupWasClosed += CloseRefill;
        }
        // pack5 is the only purchase button handled. BuyItem receives its name, but the outcome
        // depends only on the coin balance.
        if (button.name == AllButtons.pack5.ToString ()) {
            soundManager.AddFxSound (SoundNames.ButtonGeneric, false);
            Debug.Log ("Intru de doua ori aici");
            BuyItem (button.name);
        }
        if (button.name == AllButtons.ShopButton_RefillPopup.ToString ()) {
            soundManager.AddFxSound (SoundNames.ButtonGeneric, false);
            DisablePopup();
            ClosePopup();
            // The shop interface is loaded right away, not through onPopupWasClosed, so
            // CloseRefill does not run on this path.
            loader.LoadInterfaceInNewScene(SceneNames.MainScene.ToString(),GUIInterfaceNames.Shop.ToString(),true, LoadingDirection.Default,LoadingGraphics.LoadingPrefab.ToString());
        }
    }
    void Update () {
        Debug.Log("CURRENTINTERFACE REFILL: "+gameStatus.GetCurrentInterface ());
        // Each frame the scale is copied from the object named as the current interface.
        transform.localScale = GameObject.Find (gameStatus.GetCurrentInterface ()).transform.localScale;
    }

    void CloseRefill(GameObject parent) {
        loader.onPopupWasClosed -= CloseRefill;
        Debug.Log("LastInterface"+lastInterface);
        // Inside the game, the popup named by lastPopUp is reopened with this object as its
        // parent, and the in-game menu case also disables the in-game interface. A lastPopUp that
        // matches none of the four names opens nothing.
        if(lastInterface==GUIInterfaceNames.InGameInterface.ToString()){
            if(lastPopUp == PopupNames.InGameMenu_Popup.ToString()){
                loader.LoadPopup(PopupNames.InGameMenu_Popup.ToString(),gameObject);
                Singleton<LevelManager>.Instance.inGameInterface.DisableInterface();
            }
            if(lastPopUp==PopupNames.LevelFailed_Popup.ToString()){
                loader.LoadPopup(PopupNames.LevelFailed_Popup.ToString(),gameObject);
            }
            if(lastPopUp==PopupNames.LevelCompleted_Popup.ToString()){
                loader.LoadPopup(PopupNames.LevelCompleted_Popup.ToString(),gameObject);
            }
            if(lastPopUp==PopupNames.GameCompleted_Popup.ToString()){
                loader.LoadPopup(PopupNames.GameCompleted_Popup.ToString(),gameObject);
            }
        }else{
            // Outside the game, every listed screen that is found gets its buttons re-enabled, and
            // the Shop also re-adds its events.
            if(GameObject.Find("SelectLevel")){
                Debug.Log("Enable Buttons in SelectLevel");
                GameObject.Find("SelectLevel").GetComponent<SelectLevelController>().EnableButtons();
            }
            if (GameObject.Find ("Shop")) {
                GameObject.Find ("Shop").GetComponent<ShopController> ().EnableButtons ();
                GameObject.Find ("Shop").GetComponent<ShopController> ().AddEvents ();
            }
            if (GameObject.Find ("Upgrades")) {
                GameObject.Find("Upgrades").GetComponent<UpgradesController>().EnableButtons();
            }
        }
    }

    void CloseBuyedRefill(GameObject parent){
        loader.onPopupWasClosed-=CloseBuyedRefill;
        // The action depends on gameStatus.refill: playLevel and playUpgrades both load the
        // "Level" scene for selectedLevel, and addFuel re-enables the menu screens as CloseRefill
        // does outside the game. Any other value does nothing.
        if (gameStatus.refill == GameStatus.Refill.playLevel) {
            loader.LoadNewScene ("Level" + selectedLevel, true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString ()); }
        if (gameStatus.refill == GameStatus.Refill.addFuel) {
            if (GameObject.Find ("SelectLevel")) {
                GameObject.Find ("SelectLevel").GetComponent<SelectLevelController> ().EnableButtons ();
            }
            if (GameObject.Find ("Shop")) {
                GameObject.Find ("Shop").GetComponent<ShopController> ().EnableButtons ();
                GameObject.Find ("Shop").GetComponent<ShopController> ().AddEvents ();
            }
            if (GameObject.Find ("Upgrades")) {
                GameObject.Find ("Upgrades").GetComponent<UpgradesController> ().EnableButtons ();
            }
        }
        Debug.Log ("gameStatus.Refill" + gameStatus.refill);
        if (gameStatus.refill == GameStatus.Refill.playUpgrades) {
            loader.LoadNewScene ("Level" + selectedLevel, true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString ()); }
    }

    public override void DisablePopup(){
        base.DisablePopup();    
        // Saving whenever the popup is disabled persists the coin and fuel totals before a scene
        // change.
        gameStatus.SaveGameStatus();
        Debug.Log ("Disable PopUp RefillPopUP");
        Debug.Log ("Disable PopUp2 RefillPopUp"); 
    }

    public override void BackButtonPresssed(){
        base.BackButtonPresssed();
        Debug.Log("!!!!!!!!!!!!!!!!!!!!!! Aici trebe sa fac ceva!!!!!!!!!!!!!!!!");
        // CloseRefill is hooked after the base back handling, so it runs when the loader next
        // raises onPopupWasClosed.
        loader.onPopupWasClosed += CloseRefill;
    }

   
    public void BuyItem (string buttonName) {
        
            // With 2500 coins, the popup closes, CloseRefill is hooked, the balance drops to 500,
            // five fuel is added, the fuel event fires, the state is saved and the navigation bar
            // money is refreshed. Exactly 2000 coins also buys and leaves 0. With 1999 coins
            // nothing is spent and the shortage state is shown.
            if (gameStatus.GetTotalCoins () >= refillPrice) {
                ClosePopup ();
                loader.onPopupWasClosed += CloseRefill;
                gameStatus.AddCoins (-refillPrice);
                gameStatus.AddFuel (5);
                gameStatus.TriggerApplyFuelEvent ();
                gameStatus.SaveGameStatus ();
                navigationBar.GetComponent<NavigationBarController> ().UpdateMoney ();
              
            } else {
                SwitchToFakePopup (true);
            }
    }

	public override void OnDestroy () {
		base.OnDestroy ();
        Debug.Log("Ondestroy RefillPopUp "+gameStatus.GetFuel());
	}

    public override void ClosePopup(){
        // Closing only delegates to the base popup; the follow-up is handled by the
        // onPopupWasClosed hooks added elsewhere.
        base.ClosePopup();
       
    }
   
}
