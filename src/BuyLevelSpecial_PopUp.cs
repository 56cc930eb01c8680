/*
 * Sells the unlock of a special level through Unibill. Start caches the store items and the
 * SelectLevelController, hooks the purchase events and shows the price. The Buy button starts a
 * purchase, and the completed or failed callback, raised later by Unibill, clears the loading
 * state and swaps this popup for an info popup. A completed purchase unlocks the selected level in
 * gameStatus and saves it. Cancel, back and failure put selectLevel.levelToLoad back to
 * intermediaryLevel. OnDestroy removes the handlers that Start added.
 */
using UnityEngine;
using Unibill;
using GameAnalyticsSDK;

public class BuyLevelSpecial_PopUp : GenericPopup
{
	private PurchasableItem[] items;
	private int currentLevel;
	public TextMesh specialPriceText;
	private int[] specialLevelsLevelSelect;
	private SelectLevelController selectLevel;

	public override void Start ()
	{
		base.Start ();
		items = Unibiller.AllPurchasableItems;
		currentLevel = gameStatus.GetCurrentLevel();
		Unibiller.onPurchaseFailed += onFailed;
		Unibiller.onPurchaseCompleteEvent += onPurchased;
		//to set the proper buttons prices
		specialLevelsLevelSelect = gameStatus.GetSpecialLevelsLevelSelect();
		selectLevel = GameObject.Find("SelectLevel").GetComponent<SelectLevelController>();
		SetPrices();
	}

	/// <summary>
	/// The selected level's position i in the special level list picks the item named
	/// "UnlockSpecial" + (i+1). For example, a match at index 0 shows the price of
	/// "UnlockSpecial1". If the level is not in the list, the text keeps its value.
	/// </summary>
	private void SetPrices()
	{
		for(int i=0; i<specialLevelsLevelSelect.Length; i++)
		{
			if(specialLevelsLevelSelect[i] == gameStatus.GetSelectedLevel())
			{
				for(int j=0; j<items.Length; j++)
				{
					if(items[j].name == "UnlockSpecial" + (i+1))
					{
						Debug.Log("specialLevelsLevelSelect [i] " + specialLevelsLevelSelect[i]+"items[j] "+ items[j].name);
						specialPriceText.text = items[j].localizedPriceString;
					}
				}
			}
		}
	}

	void Update()
	{
		transform.localScale = GameObject.Find(gameStatus.GetCurrentInterface()).transform.localScale;
	}

	public override void PerformClickActions(GameObject button)
	{
		base.PerformClickActions(button);
		if(button.name == AllButtons.CancelButton_CancelLevelSpecial.ToString())
		{
			Debug.Log("ClosePopup");
			soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
			selectLevel.levelToLoad = selectLevel.intermediaryLevel;
			ClosePopup();
		}
		if(button.name == AllButtons.BuyButton_BuyLevelSpecial.ToString())
		{
			for(int i=0; i<specialLevelsLevelSelect.Length; i++)
			{
				if(specialLevelsLevelSelect[i] == gameStatus.GetSelectedLevel())
				{
					BuyItem("unlockspecial" + i);
				}
			}
		}
	}

	public override void BackButtonPresssed ()
	{
		base.BackButtonPresssed ();
		selectLevel.levelToLoad = selectLevel.intermediaryLevel;
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		Unibiller.onPurchaseFailed -= onFailed;
		Unibiller.onPurchaseCompleteEvent -= onPurchased;
	}

	void BuyProcessStarted()
	{
		GameAnalytics.NewDesignEvent("Shop:Started");
		GeneralFunctions.StartLoadingIndicator();
		DisablePopup();
	}

	void BuyProcessCompleted()
	{
		Debug.Log("BUY Process Completed");
		GeneralFunctions.StopLoadingIndicator();
		EnablePopup();
	}

	/// <summary>
	/// Starts a purchase for each item whose Id contains the given text. BuyProcessStarted disables
	/// the popup first, so it takes no clicks while the store is working.
	/// </summary>
	public void BuyItem (string buttonName)
	{
		for (int i=0; i<items.Length; i++)
		{
			if (items[i].Id.Contains (buttonName))
			{
				BuyProcessStarted ();
				Unibiller.initiatePurchase(items[i], string.Empty);
			}
		}
	}

	void onPurchased (PurchaseEvent e)
	{	
		Debug.Log ("onPurchased");
		GameAnalytics.NewDesignEvent("Shop:Success");
		string itemName = " ";
		// The analytics name pads levels below 10 with a zero: level 7 gives ":Level07", and level
		// 12 gives ":Level12".
		if(currentLevel<10)
		{
			itemName = e.PurchasedItem.name + ":Level0" + currentLevel;
		}
		else
		{
			itemName = e.PurchasedItem.name + ":Level" + currentLevel;
		}
		GameAnalytics.NewDesignEvent(itemName);
		// The level is unlocked, marked done and the event raised before SaveGameStatus, so the
		// saved data holds the new state.
		gameStatus.SetSpecialLevelsUnlockedFromInapps(gameStatus.GetSelectedLevel());
		gameStatus.SetLockedLevelStatus(false,gameStatus.GetSelectedLevel());
		gameStatus.SetDoneSpecialLevels(gameStatus.GetSelectedLevel());
		gameStatus.TriggerApplyLevelSpecialEvent();

		gameStatus.SaveGameStatus();
		
		BuyProcessCompleted ();
		ShowMessage(GameManager.Instance.GetTextmanager().GetText(TextIds.purchaseSuccessful_id.ToString()));
	}

	void onCancelled (PurchasableItem item)
	{
		GameAnalytics.NewDesignEvent("Shop:Canceled");
		BuyProcessCompleted ();
		ShowMessage(GameManager.Instance.GetTextmanager().GetText(TextIds.purchaseCancelled_id.ToString()));
		selectLevel.levelToLoad = selectLevel.intermediaryLevel;
	}

	void onFailed (PurchaseFailedEvent obj)
	{
		GameAnalytics.NewDesignEvent("Shop:Failed");
		BuyProcessCompleted ();
		ShowMessage(GameManager.Instance.GetTextmanager().GetText(TextIds.purchaseFailed_id.ToString()));
		selectLevel.levelToLoad = selectLevel.intermediaryLevel;
	}

	/// <summary>
	/// Destroys this popup and opens the info popup. It then disables the level select and
	/// navigation bar buttons, so only the info popup responds.
	/// </summary>
	private void ShowMessage(string message)
	{
		DestroyPopup();
		//we parent it to the current gameObject because this GUI has navigation buttons and
		//we need to disable them
		loader.LoadPopup(PopupNames.Info_Popup.ToString(),gameObject);
		GameObject.Find("SelectLevel").GetComponent<SelectLevelController>().DisableButtons();
		GameObject.Find("NavigationBar(Clone)").GetComponent<NavigationBarController>().DisableButtons();
		GameObject.Find("Info_Popup").GetComponent<InfoPopUp>().SetText(message);
	}


}
