/*
 * Runs the top navigation bar, which shows the coin total and a fuel gauge, and a countdown to the
 * next refill when fuel runs out. Start draws both and subscribes to the game status fuel event,
 * which OnDestroy removes; each fuel change redraws the gauge through UpdateFuelLines. Clicks open
 * the shop scene or a refill popup. When a Shop or Upgrades screen exists, the Animator is turned
 * off and Update pins the bar to the top of the screen every frame.
 */
using UnityEngine;

public class NavigationBarController : GenericInterfaceController
{
    #region VARIABLES

	public GameObject top;

    private int totalCoins;
    private TextMesh coinsToShow;
    /// <summary>
    /// One sprite per fuel unit; UpdateFuelLines fills the first entries up to the fuel amount and
    /// empties the rest.
    /// </summary>
    public GameObject[] fuelLines;
    public GameObject timeToRefill;
    private int fuel;
    public GameObject shopButton;

    public Transform gasButton;
    public Sprite imgFuelFull;
    public Sprite imgFuelEmpty;

     ISound soundManager;

    public Transform gasPositionEmpty;
    public Transform gasPositionFull;

    public TextMesh timeToShow;

    /// <summary>
    /// A refill interval of 30 minutes, set in Start; the countdown shown is this value minus
    /// ReplayBonusManager.differenceToShowFuel.
    /// </summary>
    System.TimeSpan intermediaryTime;

    bool outOfFuel;
    bool putBarUp;

    #endregion

    public override void Start()
    {
        base.Start();

        soundManager = GameManager.Instance.GetSoundManager();

        fuel = gameStatus.GetFuel();
        UpdateFuelLines();
        UpdateMoney();

        gameStatus.onApplyFuel += FuelHasChanged;

        intermediaryTime = new System.TimeSpan(0, 30, 0);

        if(GameObject.Find("Shop") || GameObject.Find("Upgrades"))
        {
            gameObject.GetComponent<Animator>().enabled = false;
            putBarUp = true;
        }
        
    }

    /// <summary>
    /// Looks up the MoneyText object on every call and writes the coin total from game status with
    /// a " $" suffix.
    /// </summary>
    public void UpdateMoney()
    {
        totalCoins = gameStatus.GetTotalCoins();
        coinsToShow = GameObject.Find("MoneyText").GetComponent<TextMesh>();
        coinsToShow.text = totalCoins + " $";
    }

    void FuelHasChanged()
    {
        Debug.Log("FUEL HAS CHANGED");
        fuel = gameStatus.GetFuel();
        Debug.Log("fuel Navigation bar " + fuel);
        UpdateFuelLines();
    }

    public override void PerformClickActions(GameObject button)
    {
        // The base click handling runs before the bar's own buttons are checked.
        base.PerformClickActions(button);

        if(button.name == AllButtons.ShopButton_NavBar.ToString())
        {

            Debug.Log("Shop");
            soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
            LoadInterfaceInNewScene(SceneNames.MainScene.ToString(), GUIInterfaceNames.Shop.ToString(), true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString());
            DisableButtons();
        }

        if (button.name == AllButtons.GasButton_NavBar.ToString())
        {

            Debug.Log("GasButton");
            // Sets the refill mode before the popup opens, then disables this bar and any Shop,
            // SelectLevel or Upgrades screen in the scene; the shop also has its events removed.
            gameStatus.refill = GameStatus.Refill.addFuel;
            soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
            LoadPopup(PopupNames.Refill_Popup.ToString(), this.gameObject);
            DisableInterface();
            if (GameObject.Find("Shop") != null)
            {
                GameObject.Find("Shop").GetComponent<ShopController>().RemoveEvents();
                GameObject.Find("Shop").GetComponent<ShopController>().DisableInterface();
            }
            if (GameObject.Find("SelectLevel") != null)
            {
                GameObject.Find("SelectLevel").GetComponent<SelectLevelController>().DisableInterface();
            }
            if (GameObject.Find("Upgrades") != null)
            {
                GameObject.Find("Upgrades").GetComponent<UpgradesController>().DisableInterface();
            }
            
        }
  

    }

    void CheckFuel()
    {
        gameStatus.SetFuel(fuel);
        UpdateFuelLines();
        gameStatus.SaveGameStatus();
    }

    public override void Update()
    {

        if (putBarUp)
        {

            Vector3 pos = GeneralFunctions.ScreenToWorld(new Vector2(0f, Screen.height), CameraManager.guiCamera);

            top.transform.position = new Vector3(top.transform.position.x, pos.y, top.transform.position.z);
            this.transform.position = new Vector3(top.transform.position.x, top.transform.position.y - 3.59f * this.transform.localScale.y, top.transform.position.z);

        }

        base.Update();

    
        if(outOfFuel)
        {
            // Shows the countdown as minutes:seconds, padding seconds up to 9 with a zero. For
            // example, 30:00 minus 27:55 leaves 2:05, whose Seconds is 5, so the text is 2:05; a
            // remainder of 12:42 shows as 12:42.
            if(intermediaryTime.Subtract(ReplayBonusManager.differenceToShowFuel).Seconds > 9)
            {
            timeToShow.text = intermediaryTime.Subtract(ReplayBonusManager.differenceToShowFuel).Minutes + ":" + (intermediaryTime.Subtract(ReplayBonusManager.differenceToShowFuel).Seconds);
            }
            else
            {
                timeToShow.text = intermediaryTime.Subtract(ReplayBonusManager.differenceToShowFuel).Minutes + ":0" + (intermediaryTime.Subtract(ReplayBonusManager.differenceToShowFuel).Seconds);
            }

        }
    

    
    }

    /// <summary>
    /// Reads fuel from game status rather than the fuel field. Below 1, it shows the refill
    /// countdown, moves the gas button to its empty position and hides every line; otherwise, line
    /// i gets the empty sprite when i &gt;= fuel, so fuel 3 on 5 lines gives three full lines and
    /// two empty ones.
    /// </summary>
    void UpdateFuelLines()
    {
        Debug.Log("Navigation Bar fuel" +gameStatus.GetFuel());
        if(gameStatus.GetFuel() < 1)
        {
            outOfFuel = true;
            timeToRefill.SetActive(true);
            gasButton.position = new Vector3(gasPositionEmpty.position.x, gasPositionEmpty.position.y, gasPositionEmpty.position.z);
            for(int i = 0; i < fuelLines.Length; i++)
            {
                fuelLines[i].SetActive(false);
            }
        }
        else
        {
            outOfFuel = false;
            timeToRefill.SetActive(false);
            gasButton.position = new Vector3(gasPositionFull.position.x, gasPositionFull.position.y, gasPositionFull.position.z);
            for (int i = 0; i < fuelLines.Length; i++)
            {
                fuelLines[i].SetActive(true);
                if (i >= gameStatus.GetFuel())
                {
                    fuelLines[i].GetComponent<SpriteRenderer>().sprite = imgFuelEmpty;
                }
                else
                {
                    fuelLines[i].GetComponent<SpriteRenderer>().sprite = imgFuelFull;
                }
            }
        }
    }

    /// <summary>
    /// Unsubscribes the fuel event added in Start, so game status no longer calls into a destroyed
    /// bar.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();

        gameStatus.onApplyFuel -= FuelHasChanged;
    }

   
}
