/*
 * Runs the in-game shop: coin packs and the special-levels unlock bought through Unibill, plus
 * coin and fuel rewards for videos and social actions. Start remembers the screen to return to and
 * builds a navigation bar from a Resources prefab. It also loads the purchasable items, subscribes
 * to Unibill's purchase events and writes pack prices onto the labels. A pack click sets
 * isConsumable and starts a purchase. The Unibill callback then credits coins or unlocks levels,
 * saves, re-enables the screen and shows a popup. Leaving ties the navigation bar's destruction to
 * the end of the loading transition.
 */
using UnityEngine;
using Unibill;
using GameAnalyticsSDK;

public class ShopController : GenericInterfaceController
{

		/// <summary>
		/// Links opened by the two social reward methods.
		/// </summary>
		const string aplicationTwitterPage = "https://mobile.twitter.com/examplegamestudio";
		const string aplicationTweetURL = "https://twitter.com/intent/tweet?text=Play%20this%20cool%20game%3A%20https%3A%2F%2Fwww.microsoft.com%2Fstore%2Fapps%2FYOUR_APP_ID";

		/// <summary>
		/// Screen shown before the shop, read in Start; both back paths return to it.
		/// </summary>
		string lastInterface;
		
		NavigationBarController navigationBar;
		
		int currentLevel;
		
		TextMesh menuTitle;
		
		ISound soundManager;
		
		PurchasableItem[] items;
		
		public TextMesh pack1text;
		public TextMesh pack2text;
		public TextMesh pack3text;
		public TextMesh pack4text;
		
		GameObject navigationbarGO;
		
		/// <summary>
		/// Prevents the Unibill handlers from being subscribed or removed twice.
		/// </summary>
		bool eventsAreEnabled;
		
		Color unavailableColor;	
		
		/// <summary>
		/// Set by the click that starts a purchase and read in onPurchased, so it describes the
		/// purchase started most recently.
		/// </summary>
		bool isConsumable;
		
		public override void Start ()
		{
				base.Start ();
				lastInterface = gameStatus.GetLastInterface ();
				gameStatus.SetLastInterfaceForIAP (gameObject.name);
				gameStatus.SetCurrentInterface (gameObject.name);
				soundManager = Singleton<GameManager>.Instance.GetSoundManager ();
				
				print ("lastInterface" + lastInterface);
				
				currentLevel = gameStatus.GetCurrentLevel ();
				
				Debug.Log ("NavigationBAR" + gameObject.name + navigationBar);
				
				// The bar is instantiated without a parent, so it is not a child of this screen
				// and has to be destroyed on its own when leaving.
				navigationbarGO = Instantiate (Resources.Load ("NavigationBar")) as GameObject;
				
				navigationBar = navigationbarGO.GetComponent<NavigationBarController> ();
				navigationBar.shopButton.SetActive (false);
				

				
				menuTitle = navigationbarGO.transform.FindChild ("MenuTitleText").GetComponent<TextMesh> (); 
				menuTitle.text = "Shop";

				items = Unibiller.AllPurchasableItems;

				// Subscribing here lets purchase results reach this controller while it exists;
				// OnDestroy undoes it.
				EnableInterface ();

				unavailableColor = new Color (1, 1, 1, 0.5f);

				DeactivateButtons ();

				string tempString = ReplayBonusManager.GetTimeDifference ("Facebook");

				tempString = ReplayBonusManager.GetTimeDifference ("Twitter");
				
				
				UpdateColor ();
		}
		
		void UpdateColor ()
		{
		}
		
		public override void PerformClickActions (GameObject button)
		{
				print ("Shop Controller" + button.name);
			
				base.PerformClickActions (button);
				if (button.name == AllButtons.BackButton_NavBar.ToString ()) {
					
						soundManager.AddFxSound (SoundNames.ButtonGeneric, false);
						print ("Back Button");
			
						// Hooked before the load so the bar is removed only once the transition
						// completes; DestroyNavigationBar then unhooks itself.
						GameObject.Find ("ScriptsHolder").GetComponent<LoadingAnimationManager> ().onPositiveTransitionDone += DestroyNavigationBar;
						
						// Upgrades lives in the Garage scene, so returning there needs a scene
						// load; any other previous screen is swapped in place.
						if (lastInterface == GUIInterfaceNames.Upgrades.ToString ()) {
								LoadInterfaceInNewScene (SceneNames.Garage.ToString(), lastInterface, true, LoadingDirection.BottomToTop, LoadingGraphics.LoadingPrefab.ToString());
						} else {
								LoadNewInterface (lastInterface, gameObject, true, LoadingDirection.BottomToTop, LoadingGraphics.LoadingPrefab.ToString());
						}
				} 

				// Every button whose name contains "pack", except pack5, is bought as a
				// consumable.
				if (button.name.Contains ("pack") && button.name != "pack5") {
						Debug.Log ("INTRU SI AICIIIII");
						isConsumable = true;
						BuyItem (button.name);
				}
				
				if (button.name == AllButtons.unlockallspeciallevels.ToString ()) {
						isConsumable = false;
						BuyItem (button.name);
				} 
		}
		
		private void DestroyNavigationBar ()
		{
				Debug.Log ("DestroyNavigationBar + " + gameObject);
				Destroy (navigationBar.gameObject);
				// Unhooking after running keeps a later transition from trying to destroy the bar
				// again.
				GameObject.Find ("ScriptsHolder").GetComponent<LoadingAnimationManager> ().onPositiveTransitionDone -= DestroyNavigationBar;
		}
		
		/// <summary>
		/// Writes each pack's localized price onto its label, matching items by the exact names
		/// Pack 1 to Pack 4; items without a price string, or with other names, leave the labels
		/// untouched.
		/// </summary>
		void DeactivateButtons ()
		{
				int i = 0;
				
				for (i = 0; i < items.Length; i ++) {
						if (items [i].localizedPriceString != null) {
								if (items [i].name == "Pack 1") {
										Singleton<GameManager>.Instance.GetTextmanager ().GetTextToMatchColliderNoXML (items [i].localizedPriceString, pack1text);
								}
								
								if (items [i].name == "Pack 2") {
										Singleton<GameManager>.Instance.GetTextmanager ().GetTextToMatchColliderNoXML (items [i].localizedPriceString, pack2text);
								}
								
								if (items [i].name == "Pack 3") {
										Singleton<GameManager>.Instance.GetTextmanager ().GetTextToMatchColliderNoXML (items [i].localizedPriceString, pack3text);
								}
								
								if (items [i].name == "Pack 4") {
										Singleton<GameManager>.Instance.GetTextmanager ().GetTextToMatchColliderNoXML (items [i].localizedPriceString, pack4text);
								}
						}
				}
		}
		
		public override void BackButtonPresssed ()
		{
				base.BackButtonPresssed ();
				GameObject.Find ("ScriptsHolder").GetComponent<LoadingAnimationManager> ().onPositiveTransitionDone += DestroyNavigationBar;
				
				if (lastInterface == GUIInterfaceNames.Upgrades.ToString ()) {
						LoadInterfaceInNewScene (SceneNames.Garage.ToString(), lastInterface, true, LoadingDirection.BottomToTop, LoadingGraphics.LoadingPrefab.ToString());
				} else {
						LoadNewInterface (lastInterface, gameObject, true, LoadingDirection.BottomToTop, LoadingGraphics.LoadingPrefab.ToString());
				}
		}
				#region Enable and Disable 
		
		private void EnableInterface ()
		{
				AddEvents ();
		}
		
		public override void DisableButtons ()
		{
				base.DisableButtons ();
		}
		
		public void RemoveEvents ()
		{
				if (eventsAreEnabled) {
						eventsAreEnabled = false;
						Unibiller.onPurchaseFailed -= onFailed;
						Unibiller.onPurchaseCompleteEvent -= onPurchased;
				}
		}
		
		public void AddEvents ()
		{
				if (!eventsAreEnabled) {
						eventsAreEnabled = true;
						Unibiller.onPurchaseFailed += onFailed;
						Unibiller.onPurchaseCompleteEvent += onPurchased;
				}
		}
		
		public override void OnDestroy ()
		{
				base.OnDestroy ();
				RemoveEvents ();
		}

		#endregion

		// Buy the current item
		#region Buy logic
		void BuyProcessStarted ()
		{
				Debug.Log ("disable shop");
				GameAnalytics.NewDesignEvent("Shop:Started");
				GeneralFunctions.StartLoadingIndicator();
				DisableButtons ();
		}
		
		/// <summary>
		/// Undoes BuyProcessStarted; onPurchased and onFailed both call it so the shop comes back
		/// after a result.
		/// </summary>
		void BuyProcessCompleted ()
		{
				Debug.Log ("enable shop");
				GeneralFunctions.StopLoadingIndicator();
				EnableButtons ();
		}
	
		public void BuyItem(string buttonName)
		{
				// Starts a purchase for each item whose Id contains the button name, so a name
				// found inside several Ids starts several purchases; with no match nothing happens
				// and the buttons stay enabled.
				for (int i =0; i < items.Length; i++) {
						if (items [i].Id.Contains (buttonName)) {
								BuyProcessStarted();
								Unibiller.initiatePurchase (items[i], string.Empty);
						}
				}
		}
		
		void onPurchased (PurchaseEvent e)
		{
				GameAnalytics.NewDesignEvent("Shop:Success");
				Debug.Log ("Purchase OK: " + e.PurchasedItem);
				string funnelName = " "; 
				// Pads single-digit levels: a Pack 2 purchase on level 7 sends Pack 2:Level07, and
				// on level 12 it sends Pack 2:Level12.
				if(currentLevel<10)
				{
					funnelName = e.PurchasedItem.name+":Level"+"0"+currentLevel;
				}
				else
				{
					funnelName = e.PurchasedItem.name+":Level"+currentLevel;
				}
				GameAnalytics.NewDesignEvent(funnelName);
				Debug.Log ("Unibiller.GetCurrencyBalance" + Unibiller.GetCurrencyBalance ("Coins"));
				// Any completed purchase turns ads off.
				gameStatus.savedProperties.showAds = false;
				if (isConsumable) {
						int consumableItem = -1;
						// The pack number is read from the item name after its first four
						// characters: "Pack 3" gives " 3", trimmed to 3. A failed parse leaves 0,
						// and a name shorter than four characters throws.
						int.TryParse(e.PurchasedItem.name.Substring(4).Trim(), out consumableItem);
						gameStatus.SetConsumableItems(consumableItem);
						Debug.Log ("ISCONSUMABLE");
						// Coins from the pack arrive as Unibill's Coins balance. They are added to
						// the game's own coin count and saved, then debited from Unibill so the
						// same coins are not added again on the next purchase.
						gameStatus.AddCoins ((int)Unibiller.GetCurrencyBalance ("Coins"));
						gameStatus.SaveGameStatus ();
						navigationBar.UpdateMoney ();
						Unibiller.DebitBalance ("Coins", Unibiller.GetCurrencyBalance ("Coins"));
				} else {
						// Non-consumable path: unlocks the special levels, marks them done and
						// clears the all-locked flag before saving.
						gameStatus.SetLockedLevelSpecialStatus ();
						gameStatus.SetDoneSpecialLevels();
						gameStatus.SetIsAllLocked(false);
						DeactivateButtons ();
						gameStatus.SaveGameStatus ();
						Debug.Log ("GETISALLLOCKED" + gameStatus.GetIsAllLocked ());
				}
				// Both paths end here, so the loading indicator stops and the buttons return
				// before the popup appears.
				BuyProcessCompleted ();
				ShowMessage (Singleton<GameManager>.Instance.GetTextmanager ().GetText (TextIds.purchaseSuccessful_id.ToString ()));
		}
		
		void onCancelled (PurchasableItem item)
		{
				GameAnalytics.NewDesignEvent("Shop:Canceled");
				BuyProcessCompleted ();
				ShowMessage (Singleton<GameManager>.Instance.GetTextmanager ().GetText (TextIds.purchaseCancelled_id.ToString ()));
		}
		
		void onFailed (PurchaseFailedEvent obj)
		{
				GameAnalytics.NewDesignEvent("Shop:Failed");
				BuyProcessCompleted ();
				ShowMessage (Singleton<GameManager>.Instance.GetTextmanager ().GetText (TextIds.purchaseFailed_id.ToString ()));
		}

		#endregion

		#region Watch Video
		
		public void WatchVideo ()
		{
		}
		
		void OnAdEnded ()
		{
		}
		
		void OnAdViewedCoins (float watchedSeconds, float videoDurationSeconds, bool isCompletedView)
		{
				GameAnalytics.NewDesignEvent("VideoAd:Completed");
				// Video reward: adds 500 coins, saves and refreshes the bar's money display.
				gameStatus.AddCoins (500);
				gameStatus.SaveGameStatus ();
				navigationBar.UpdateMoney ();
				ShowMessage ("You earned 500 coins");
		}
		
		void OnAdViewedFuel (float watchedSeconds, float videoDurationSeconds, bool isCompletedView)
		{
				GameAnalytics.NewDesignEvent("VideoAd:Completed");
				gameStatus.AddFuel (1);
				// Fuel is announced through the game status event so listeners can apply it, then
				// saved.
				gameStatus.TriggerApplyFuelEvent ();
				gameStatus.SaveGameStatus ();
				ShowMessage ("You earned 1 fuel");
		}					

		#endregion
		#region Social

		public void FollowTweeter ()
		{
				// followAvailable makes this a one-time reward; it is cleared and saved right
				// after the 100 coins are added.
				if (gameStatus.savedProperties.followAvailable) {
						Debug.Log ("FOLLOW TWEETER");
						GameAnalytics.NewDesignEvent("FollowTwitter:Follow");
						Application.OpenURL (aplicationTweetURL);
						gameStatus.AddCoins (100);
						navigationBar.UpdateMoney ();
						gameStatus.savedProperties.followAvailable = false;
						gameStatus.SaveGameStatus ();
						ShowMessage ("You earned 100 Coins!");
				}
		}
		
		public void TweetTweeter ()
		{
				// Same one-time pattern as the follow reward, using twitterAvailable and 500
				// coins.
				if (gameStatus.savedProperties.twitterAvailable) {
						GameAnalytics.NewDesignEvent("TweetTwitter:Tweet");
						Application.OpenURL (aplicationTwitterPage);
						gameStatus.AddCoins (500);
						navigationBar.UpdateMoney ();
						gameStatus.savedProperties.twitterAvailable = false;
						gameStatus.SaveGameStatus ();
						ShowMessage ("You earned 500 Coins!");
				}
		}
		
		public void ShareOnFacebook ()
		{

		}
		
		void ShareSuccess ()
		{
		}
		
		void ErrorOnFacebookCall (string message)
		{
		}
		
		void IsPageLiked (bool isLiked)
		{
		}
		
		public void FbLike ()
		{
		}
		#endregion

		void ShowMessage (string message)
		{
				
				// The lookup by name expects the popup just loaded to exist under the name
				// Info_Popup.
				LoadPopup (PopupNames.Info_Popup.ToString (), gameObject);
				GameObject.Find ("Info_Popup").GetComponent<InfoPopUp> ().SetText (message);
		}
}
