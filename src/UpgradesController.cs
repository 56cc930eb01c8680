/*
 * Garage screen where the player selects or buys upgrades for the truck the selected level
 * requires. Start reads the required truck and upgrade from gameStatus and spawns the truck model
 * and navigation bar. DetermineCurrentUpgrade and ActivateUpgrades then mark each upgrade button
 * owned, available, notEnoughMoney or locked by renaming it. A collider click reads that state
 * back from its name to open BuyPopUp or BuyAccesoryPopup, or to select an owned upgrade. BuyPopUp
 * then uses GetUpgradePrice and UpdateUpgrades through clickedUpgrade.
 */
using UnityEngine;

public class UpgradesController : GenericInterfaceController {
	private int requiredCar, requiredUpgrade, levelToLoad, currentWorld, totalLevelsPerWorld, fuel, totalCoins;
	private int[] upgradesPrice;
	private TextMesh carToShow;
	private PossibleUpgradesTextures possibleUpgradesTextures;
	private ISound soundManager;
	private Transform upgradesButtonHolder;
	private NavigationBarController navigationBar;
	private TextMesh menuTitle;
	private GameObject carToInstantiate, navigationbarGO;
	private UpgradesPrefabManager[] upgradeScriptOnCars;
	private IMultilanguage textManager;
	public TextMesh[] upgradeTexts;
	/// <summary>
	/// Display names per truck, read as carNames[requiredCar - 1][button child index]. This means
	/// requiredCar runs from 1 to 6 and the button holder must have at most 3 children.
	/// </summary>
	private string[][] carNames = new string[6][]{
			new string[3]{"PICK-UP TRUCK","TRUNK FRAME","TRUNK HOOD"},	// big rig number 1
			new string[3]{"SPRINTER VAN","METAL FRAME","VYNIL HOOD"},	// big rig number 2
			new string[3]{"LORRY TRUCK","IRON FRAME","BOX VAN"},	// big rig number 3
			new string[3]{"BIG TRUCK","METAL FRAME","VYNIL HOOD"},	// big rig number 4
			new string[3]{"LOG CARRIER","CARBON POLES","18-WHEELER"},	// big rig number 5
			new string[3]{"AMERICAN TRUCK","BIG RIG","TANK TRUCK"}};	//big rig number 6

	/// <summary>
	/// currentUpgrade is the upgrade shown on the truck. clickedUpgrade is the index parsed from
	/// the last clicked button, read later by GetUpgradePrice and UpdateUpgrades.
	/// </summary>
	private int currentUpgrade = 0, clickedUpgrade;

	// Use this for initialization
	public override void Start () 
	{
		base.Start();

		//we get a reference to the sound manager here
		soundManager = GameManager.Instance.GetSoundManager();

		// requiredCar is used as a 1-based number, both in the prefab path "truck_0" + requiredCar
		// and in the camera point "Poz_" + requiredCar.
		requiredCar = gameStatus.GetCurrentLevelCar();
		requiredUpgrade = gameStatus.GetCurrentLevelUpgrade();
		Debug.Log("requiredUpgrade" + requiredUpgrade);
		levelToLoad = gameStatus.GetSelectedLevel();
		totalCoins = gameStatus.GetTotalCoins();
		
		//we get the reference to multilanguage manager so we can localize
		textManager = GameManager.Instance.GetTextmanager();
		
		//we get the reference to the appropiate car to show and instantiate it
		carToInstantiate = Instantiate(Resources.Load("CarsToLoadGarage/truck_0"+requiredCar) as GameObject) as GameObject;

		// This runs after the truck prefab is instantiated, so that truck's UpgradesPrefabManager
		// is in the list. ActivateUpgrades later picks the one whose object name contains
		// requiredCar.
		upgradeScriptOnCars = FindObjectsOfType<UpgradesPrefabManager>();
		
		//the following two methods should be called in all GUI scripts and are extremely
		//important for the game to function correctly!
		gameStatus.SetLastInterface(gameObject.name);
		gameStatus.SetCurrentInterface(gameObject.name);

		fuel = gameStatus.GetFuel();
		// Keeps fuel current whenever gameStatus applies fuel. OnDestroy removes this handler.
		gameStatus.onApplyFuel += CheckFuel;

		totalLevelsPerWorld = gameStatus.GetNumberOfLevelPerWorld();

		navigationbarGO = Instantiate(Resources.Load("NavigationBar") as GameObject) as GameObject;
		navigationBar = navigationbarGO.GetComponent<NavigationBarController>();

		upgradesButtonHolder = GameObject.Find("UpgradesButtonHolder").transform;

		possibleUpgradesTextures = gameObject.GetComponent<PossibleUpgradesTextures>();
		
		//we get to main menu title from the navigationbar
		menuTitle = navigationbarGO.transform.FindChild("MenuTitleText").GetComponent<TextMesh>();
		//we set the localized text;
		menuTitle.text = textManager.GetText(TextIds.Upgrades_id.ToString());

		SetInitialCameraPosition();

		// DetermineCurrentUpgrade must run first, because ActivateUpgrades reads the upgradesPrice
		// and currentUpgrade that it sets.
		DetermineCurrentUpgrade();
		ActivateUpgrades();
	}

	void CheckFuel()
	{
		fuel = gameStatus.GetFuel();
	}

	public override void PerformClickActions(GameObject button)
	{
		base.PerformClickActions(button);

		//to play a sound when a button is pressed
		if(button.name == AllButtons.PlayButton_Upgrades.ToString())
		{
			//we add a sound 
			soundManager.AddFxSound(SoundNames.ButtonGeneric, false);

			Debug.Log("asta load " + levelToLoad);

			gameStatus.refill = GameStatus.Refill.playUpgrades;
			// The world index uses integer division: level 23 with 10 levels per world gives world
			// 2. When ShowStoryScreen(world) is false, the flag is set and saved before the Story
			// interface loads, so later plays go straight to the level.
			if(currentUpgrade == requiredUpgrade)
			{
				int world = levelToLoad/gameStatus.totalLevelsPerWorld;
				if(!gameStatus.ShowStoryScreen(world))
				{
					gameStatus.SetStoryScreen(world);
					gameStatus.SaveGameStatus();
					LoadInterfaceInNewScene(SceneNames.MainScene.ToString(), GUIInterfaceNames.Story.ToString(), true,LoadingDirection.LeftToRight,LoadingGraphics.LoadingPrefab.ToString());
				}
				else
				{
					LoadNewScene("Level" + levelToLoad, true, LoadingDirection.LeftToRight,LoadingGraphics.LoadingPrefab.ToString());
				}
			}
			else
			{
				// With unlockAll the level loads anyway. Otherwise ConfirmationPopup tells the
				// player the required upgrade is needed.
				if(!GameManager.Instance.unlockAll)
					LoadPopup(PopupNames.Confirmation_Popup.ToString(), gameObject);
				else
					LoadNewScene("Level" + levelToLoad, true, LoadingDirection.LeftToRight,LoadingGraphics.LoadingPrefab.ToString());
			}
			DisableButtons();
		}

		if(button.name == AllButtons.BackButton_NavBar.ToString())
		{
			//we add a sound 
			soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
			// The navigation bar is a separately instantiated object, so it is destroyed once the
			// loading transition finishes. The handler subscribed here removes itself.
			GameObject.Find("ScriptsHolder").GetComponent<LoadingAnimationManager>().onPositiveTransitionDone += DestroyNavigationBar;
			LoadInterfaceInNewScene(SceneNames.MainScene.ToString(), GUIInterfaceNames.SelectLevel.ToString(),true,LoadingDirection.RightToLeft ,LoadingGraphics.LoadingPrefab.ToString());
			DisableButtons();
		}


		// Collider names are "ColliderUpgrade_" plus their button's name, as set in
		// UpdateChildren.
		if(button.name.Contains("ColliderUpgrade"))
		{
			soundManager.AddFxSound(SoundNames.ButtonUpgrade, false);
			ChangeUpgrade(button.name);
		}

	}

	
	void DestroyNavigationBar()
	{
		Debug.Log("DestroyNavigationBar + " + gameObject);
		Destroy(navigationBar.gameObject);
		GameObject.Find("ScriptsHolder").GetComponent<LoadingAnimationManager>().onPositiveTransitionDone -= DestroyNavigationBar;
	}

	void SetInitialCameraPosition()
	{
		Vector3 cameraPosition = GameObject.Find("Poz_"+requiredCar).transform.position;
		GameObject.Find("CamHolder").transform.position = cameraPosition;
	}
	
	void DetermineCurrentUpgrade()
	{
		// Prices per upgrade of the required truck; a price of 0 means the upgrade is owned.
		upgradesPrice = gameStatus.GetAvailablePrices(requiredCar);

		if (GameManager.Instance.unlockAll)
		{
			// A new zero-filled array replaces the prices, so every upgrade counts as owned
			// without changing gameStatus.
			upgradesPrice = new int[upgradesPrice.Length];
		}
		
		// currentUpgrade becomes the highest owned index up to requiredUpgrade. For example,
		// prices [0, 0, 300] with requiredUpgrade 2 give 1. If no upgrade in that range is owned,
		// it keeps its value.
		for(int i=0; i<upgradesPrice.Length; i++)
		{
			if(i <= requiredUpgrade)
			{
				if(upgradesPrice[i] == 0)
				{
					currentUpgrade = i;
				}
			}
			else
			{
				break;
			}
		}
		Debug.Log("req " + requiredUpgrade + " current " + currentUpgrade);
	}
	
	void ActivateUpgrades()
	{
		//we sync the number of coins with the one in GameStatus component
		totalCoins = gameStatus.GetTotalCoins();
		Debug.Log("totalCoins" + totalCoins);
		for(int i=0; i<upgradesButtonHolder.childCount; i++)
		{
			int j = -1;
			// The upgrade index j is the text after the first underscore in the child name, so
			// "Upgrade_2_available" gives 2. Texts are indexed by child order i, while prices are
			// indexed by j.
			int.TryParse(upgradesButtonHolder.GetChild(i).name.Split('_')[1], out j);
			Debug.Log(requiredCar + " " + carNames[requiredCar-1][i]);
			upgradeTexts[i].text = carNames[requiredCar-1][i];
			if(upgradesPrice[j] == 0)
			{
				Debug.Log("owned " + upgradesButtonHolder.GetChild(i).name);
				// The button is renamed before UpdateChildren is called, because UpdateChildren
				// copies the new name into the collider. ChangeUpgrade later reads the state from
				// that collider name.
				upgradesButtonHolder.GetChild(i).name = "Upgrade_" + j + "_owned";
				UpdateChildren(upgradesButtonHolder.GetChild(i), possibleUpgradesTextures.buyTexture, false, textManager.GetText(TextIds.owned_id.ToString()));
			}
			else
			{
				// Child 0 changes only when its price is 0. A later upgrade is buyable only if
				// upgrade j-1 is owned and j does not exceed requiredUpgrade. The coin total then
				// decides between available and notEnoughMoney.
				if(i>0)
				{
					if(upgradesPrice[j-1] == 0 && requiredUpgrade >= j)
					{
						if(upgradesPrice[j] <= totalCoins)
						{
							Debug.Log("available " + upgradesButtonHolder.GetChild(i).name);
							upgradesButtonHolder.GetChild(i).name = "Upgrade_" + j + "_available";
							UpdateChildren(upgradesButtonHolder.GetChild(i), possibleUpgradesTextures.buyTexture, false, upgradesPrice[j].ToString());
						}
						else
						{
							Debug.Log("locked " + upgradesButtonHolder.GetChild(i).name);
							upgradesButtonHolder.GetChild(i).name = "Upgrade_" + j + "_notEnoughMoney";
							UpdateChildren(upgradesButtonHolder.GetChild(i), possibleUpgradesTextures.unavailableTexture, false, upgradesPrice[j].ToString());
						}
					}
					else
					{
						Debug.Log("locked " + upgradesButtonHolder.GetChild(i).name);
						upgradesButtonHolder.GetChild(i).name = "Upgrade_" + j + "_locked";
						
						UpdateChildren(upgradesButtonHolder.GetChild(i), possibleUpgradesTextures.unavailableTexture, false, textManager.GetText(TextIds.locked_id.ToString()));
					}
				}
			}
			
			// The selected upgrade's sprite and text replace whatever its state set above.
			if(j == currentUpgrade)
			{
				Debug.Log("selected " + upgradesButtonHolder.GetChild(i).name);
				UpdateChildren(upgradesButtonHolder.GetChild(i), possibleUpgradesTextures.selectedTexture, false, "owned");
			}
			
			// Only the required upgrade's button shows the Upgrade_Symbol marker.
			if(j == requiredUpgrade)
			{
				ShowRequired(upgradesButtonHolder.GetChild(i), true);
			}
			else
			{
				ShowRequired(upgradesButtonHolder.GetChild(i), false);
			}
		}

		// Applies currentUpgrade to the truck model whose object name contains the required truck
		// number.
		for(int i=0; i<upgradeScriptOnCars.Length; i++)
		{
			if(upgradeScriptOnCars[i].gameObject.name.Contains(requiredCar.ToString()))
			{
				upgradeScriptOnCars[i].UpdateUpgradesOnCar(currentUpgrade);
			}
		}
	}
	
	void ShowRequired(Transform parent,bool isActive)
	{
		for(int i=0; i<parent.childCount; i++)
		{
			if(parent.GetChild(i).name == "Upgrade_Symbol")
			{
				parent.GetChild(i).gameObject.SetActive(isActive);
			}
		}
	}
	
	/// <summary>
	/// Sets the "Upgrade" sprite, and shows or hides "Upgrade_InfoText" with infoText. It also
	/// renames each collider to "ColliderUpgrade_" + the button's current name. Because the match
	/// uses Contains, repeat calls rebuild that name rather than append to it.
	/// </summary>
	void UpdateChildren(Transform parent, Sprite sprite, bool hideText, string infoText)
	{
		for(int i=0; i<parent.childCount; i++)
		{
			
			if(parent.GetChild(i).name == "Upgrade")
			{
				parent.GetChild(i).GetComponent<SpriteRenderer>().sprite = sprite;
			}
			else
			{
				if(parent.GetChild(i).name.Contains("ColliderUpgrade"))
				{
					parent.GetChild(i).name = "ColliderUpgrade_" + parent.name;
				}
				
				if(parent.GetChild(i).name == "Upgrade_InfoText")
				{
					if(hideText)
					{
						parent.GetChild(i).gameObject.SetActive(false);
					}
					else
					{
						parent.GetChild(i).gameObject.SetActive(true);
						parent.GetChild(i).gameObject.GetComponent<TextMesh>().text = infoText;
					}
				}
			}
		}
	}
	
	
	void ChangeUpgrade(string name)
	{
		// Index 2 of the '_' split is the upgrade index: "ColliderUpgrade_Upgrade_2_available"
		// splits into ColliderUpgrade, Upgrade, 2 and available. int.TryParse stores 0 if the text
		// is not a number.
		int.TryParse(name.Split('_')[2], out clickedUpgrade);
		if(clickedUpgrade == -1)
		{
			Debug.LogError("Redenumeste butonul de currentCar");
		}
		
		Debug.Log(currentUpgrade);
		// The state is matched by substring. An available upgrade opens BuyPopUp, one the player
		// cannot afford opens BuyAccesoryPopup, and an owned one becomes the selected upgrade and
		// redraws. A locked button does nothing.
		if(name.Contains("available"))
		{
			Debug.Log("available");
			DisableInterface();
			loader.LoadPopup(PopupNames.Buy_Popup.ToString(),gameObject);
		}
		else if(name.Contains("_notEnoughMoney"))
		{
			Debug.Log("_notEnoughMoney");
			DisableInterface();
			loader.LoadPopup(PopupNames.BuyAccesory_Popup.ToString(),gameObject);
		}
		else if(name.Contains("owned"))
		{
			Debug.Log("owned");
			currentUpgrade = clickedUpgrade;
			ActivateUpgrades();
		}
	}
	
	/// <summary>
	/// Price of the upgrade last clicked, shown by BuyPopUp.
	/// </summary>
	public int GetUpgradePrice()
	{
		return upgradesPrice[clickedUpgrade];
	}

	public int GetRequiredUpgrade()
	{
		return requiredUpgrade;
	}
	
	/// <summary>
	/// Called by BuyPopUp's Buy button to pay for clickedUpgrade. For example, a price of 300
	/// removes 300 coins, sets the local and saved price to 0 and selects that upgrade. It then
	/// redraws the buttons, with the coins reread, and updates the navigation bar's money display.
	/// </summary>
	public void UpdateUpgrades()
	{
		Debug.Log("AAAAAAAAAAAAAAAAAAAAAAA" + upgradesPrice[clickedUpgrade]);
		gameStatus.AddCoins(-upgradesPrice[clickedUpgrade]);
		upgradesPrice[clickedUpgrade] = 0;
		currentUpgrade = clickedUpgrade;
		gameStatus.SetUpgradePrice(currentUpgrade, 0);
		gameStatus.SaveGameStatus();
		
		ActivateUpgrades();
		navigationBar.GetComponent<NavigationBarController>().UpdateMoney();
		
		Debug.Log("Updatez bani");
		
	}
	
	
	/// <summary>
	/// Removes the fuel handler added in Start, so gameStatus no longer calls into this destroyed
	/// object.
	/// </summary>
	public override void OnDestroy()
	{
		base.OnDestroy();

		gameStatus.onApplyFuel -= CheckFuel;
	}

	/// <summary>
	/// Takes the same path as the navigation bar's back button.
	/// </summary>
	public override void BackButtonPresssed ()
	{
		base.BackButtonPresssed ();
		GameObject.Find("ScriptsHolder").GetComponent<LoadingAnimationManager>().onPositiveTransitionDone += DestroyNavigationBar;
		LoadInterfaceInNewScene(SceneNames.MainScene.ToString(), GUIInterfaceNames.SelectLevel.ToString(),true,LoadingDirection.RightToLeft ,LoadingGraphics.LoadingPrefab.ToString());
		DisableButtons();
	}

}
