/*
 * Drives the level-select screen. Start reads progress from gameStatus, picks the world and level
 * to highlight, skins the world and level buttons by progress state, and plays a staggered button
 * reveal before input is enabled. Clicks on buttons named "World_N" or "Level_N" parse the number
 * after the underscore and run chains of coroutines and tweens, whose completion callbacks are
 * named by string. They slide the info panel out, rebuild textures and text, then slide it back.
 * selectedWorld, selectedLevel and levelToLoad are the shared selection state, and OnDestroy saves
 * levelToLoad back to gameStatus.
 */
using System.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SelectLevelController : GenericInterfaceController
{
	#region Public Properties


	#endregion

	#region Public Methods




	#endregion

	#region Methods
    
    /// <summary>
    /// Highest reached global level index from gameStatus; Start sets it to the total level count
    /// when unlockAll is on.
    /// </summary>
    private int currentLevel;
    private int currentWorld;
    /// <summary>
    /// World whose level buttons are shown; it starts at currentWorld and is replaced by the number
    /// parsed from a clicked world button.
    /// </summary>
    private int selectedWorld;
    /// <summary>
    /// Global index of the highlighted level (world * totalLevelsPerWorld + button number once
    /// CheckLevel has run); UpdateText, UpdateLevelTextures and LoadNextScene all read it.
    /// </summary>
    internal int selectedLevel;
    /// <summary>
    /// Global index used for the story screen id and the scene name "Level" + levelToLoad; saved to
    /// gameStatus in OnDestroy.
    /// </summary>
    internal int levelToLoad;
    /// <summary>
    /// CheckLevel stores the previous levelToLoad here so a click on a locked special level can be
    /// rolled back.
    /// </summary>
    internal int intermediaryLevel;
    /// <summary>
    /// Previous selectedLevel, kept by CheckLevel for the same rollback as intermediaryLevel.
    /// </summary>
    private int intemerdiarySelectedLevel;
    private int totalStars;

    /// <summary>
    /// Star icons filled in order by Start; UpdateText indexes them by star number 0 to 2, so it
    /// relies on exactly three entries.
    /// </summary>
    private List<GameObject> allStars = new List<GameObject>();
    /// <summary>
    /// One level-button holder per world, indexed by world number; UpdateWorldTextures activates
    /// only the entry at selectedWorld.
    /// </summary>
    private List<GameObject> allButtonsHolder = new List<GameObject>();

    private PossibleLevelTextures possibleLevelTextures;
    private PossibleWorldTextures possibleWorldTextures;
    private PossibleProfileWorldTexture possibleProfileWorldTexture;

    /// <summary>
    /// Holder of the selected world's level buttons, assigned by UpdateWorldTextures; Start,
    /// MakeAnimation and UpdateLevelTextures need it to be set first.
    /// </summary>
    Transform levelButtonsHolder;
    Transform worldButtonsHolder;

    NavigationBarController navigationBarControler;

    private TextMesh menuTitle;
    private TextMesh missionTitle;
    private TextMesh missionInfo;
    private TextMesh coinsInfo;

    #region World Name Texts 💬

    /// <summary>
    /// World name labels indexed by the number parsed from each world button's name;
    /// UpdateWorldTextures turns the selected one white and the rest grey.
    /// </summary>
    public TextMesh[] world;

    #endregion

    private GameObject comingSoon;
    private int fuel;
    /// <summary>
    /// Global indices of special levels: they are drawn with special textures, may open a buy popup
    /// and show no coin line.
    /// </summary>
    private int[] specialLevelsLevelSelect;
    private ISound soundManager;
    private int nrOfStarsToShow;

    #region InfoHolder

    GameObject infoHolder;
    /// <summary>
    /// Panel position captured just before each slide-out, so the return tweens put the info panel
    /// back where it started.
    /// </summary>
    Vector3 initialPoz;

    #endregion

    GameObject activeWorld;
    private GameObject PopupBg;

    private IMultilanguage textManager = null;

    /// <summary>
    /// True from Start until SetValues runs after the intro animation.
    /// </summary>
    private bool isMakingAnimation;
    private int lastSelectedWorld;
    private GameObject navigationbarGO;


	#endregion

	#region Implements Methods

	public override void Start()
	{

		base.Start();

        currentLevel = gameStatus.GetCurrentLevel();
        currentWorld = gameStatus.GetCurrentWorld();

        totalStars = gameStatus.GetTotalStars();

        // With unlockAll every level compares as reached, because currentLevel becomes the total
        // level count and each button index is below it.
        if (GameManager.Instance.unlockAll)
        {
            currentLevel = gameStatus.nrOfTotalleveles;
            currentWorld = 0;
        }

        infoHolder = GameObject.Find("InfoHolderLevelSelect");

        soundManager = GameManager.Instance.GetSoundManager();

        gameStatus.SetLastInterface(name);
        gameStatus.SetCurrentInterface(name);

        selectedLevel = currentLevel;
        // A special level that is done but still locked is not highlighted; the previous level is
        // used instead, e.g. currentLevel 10 in that state gives selectedLevel 9.
        if (gameStatus.GetSpecialLevelsLevelSelect().Contains(currentLevel))
        {
            if (gameStatus.GetDoneLevelStatus(currentLevel))
            {
                if (gameStatus.GetLockedLevelStatus(currentLevel))
                {
                    selectedLevel = currentLevel - 1;
                }
            }
        }

        isMakingAnimation = true;
        selectedWorld = currentWorld;
        levelToLoad = selectedLevel;
        textManager = GameManager.Instance.GetTextmanager();

        missionTitle = GameObject.Find("MissionTitle_Text").GetComponent<TextMesh>();
        missionInfo = GameObject.Find("MissionInfo_Text").GetComponent<TextMesh>();
        coinsInfo = GameObject.Find("Coins_Text").GetComponent<TextMesh>();

        // The navigation bar is created from Resources and owned by this screen;
        // DestroyNavigationBar removes it after a transition away.
        navigationbarGO = Instantiate(Resources.Load("NavigationBar")) as GameObject;
        navigationBarControler = navigationbarGO.GetComponent<NavigationBarController>();

        possibleLevelTextures = gameObject.GetComponent<PossibleLevelTextures>();

        worldButtonsHolder = GameObject.Find("WorldButtonsHolder").transform;
        possibleWorldTextures = gameObject.GetComponent<PossibleWorldTextures>();
        possibleProfileWorldTexture = gameObject.GetComponent<PossibleProfileWorldTexture>();

        comingSoon = GameObject.Find("coming-soon").gameObject;

        menuTitle = navigationbarGO.transform.FindChild("MenuTitleText").GetComponent<TextMesh>();
        menuTitle.text = textManager.GetText(TextIds.selectLevel_id.ToString());


        activeWorld = GameObject.Find("BackGround");

        #region Special

        specialLevelsLevelSelect = gameStatus.GetSpecialLevelsLevelSelect();
        
        #endregion

        #region StarSetup

        // The order matters: list index equals star number.
        allStars.Add(GameObject.Find("Icon_Star0").gameObject);
        allStars.Add(GameObject.Find("Icon_Star1").gameObject);
        allStars.Add(GameObject.Find("Icon_Star2").gameObject);

        #endregion

        // The order matters: list index equals world number, as UpdateWorldTextures expects.
        allButtonsHolder.Add(GameObject.Find("LevelButtonsWorld0Holder").gameObject);
        allButtonsHolder.Add(GameObject.Find("LevelButtonsWorld1Holder").gameObject);
        allButtonsHolder.Add(GameObject.Find("LevelButtonsWorld2Holder").gameObject);
        
        gameStatus.SetLastInterfaceForIAP(name);

        // This must come before the loop below, because UpdateWorldTextures is what assigns
        // levelButtonsHolder.
        UpdateWorldTextures();

        // Every level button starts hidden, so MakeAnimation can reveal them one at a time.
        for (int i = 0; i < levelButtonsHolder.childCount; i++)
        {
            levelButtonsHolder.GetChild(i).gameObject.SetActive(false);
        }

        // MakeAnimation keeps input disabled while it reveals the buttons; SetValues re-enables
        // input 0.3 s after the last one.
        StartCoroutine("MakeAnimation");

        UpdateText();

        fuel = gameStatus.GetFuel();
        // The cached fuel is refreshed whenever gameStatus raises onApplyFuel, and level textures
        // are redrawn on onApplyLevelSpecial; both handlers are removed in OnDestroy.
        gameStatus.onApplyFuel += CheckFuel;

        gameStatus.onApplyLevelSpecial += CheckLevelSpecialState;

        soundManager = GameManager.Instance.GetSoundManager();
        soundManager.AddLoopSound(SoundNames.TS_Music, true, true);

        // WaitForSeconds and Invoke in the intro run on scaled time, so a timeScale left at 0
        // would stall the animation and input would never come back.
        Time.timeScale = 1;
	}

    private void CheckLevelSpecialState()
    {
        UpdateLevelTextures();
    }

    private void CheckFuel()
    {
        fuel = gameStatus.GetFuel();
    }

    /// <summary>
    /// Fills the info panel for selectedLevel. Text keys are built from the global index, e.g.
    /// level 12 reads "storyLevel12_id" and "titleLevel12_id". Worlds beyond currentWorld get a
    /// fixed message placed higher on the panel.
    /// </summary>
    private void UpdateText()
    {



        missionInfo.characterSize = 0.04f;

        if (selectedWorld <= currentWorld)
        {
            missionInfo.transform.localPosition = new Vector3(missionInfo.transform.localPosition.x, 0.37f, missionInfo.transform.localPosition.z);
            textManager.GetTextToMatchCollider("storyLevel" + selectedLevel + "_id", missionInfo);

            missionTitle.text = textManager.GetText("titleLevel" + selectedLevel + "_id");
        }
        else
        {
            missionInfo.transform.localPosition = new Vector3(missionInfo.transform.localPosition.x, 0.5727f, missionInfo.transform.localPosition.z);

            // World 1 and every other locked world each get their own fixed message.
            if (selectedWorld == 1)
            {
                missionInfo.text = "You need to finish Alaska \nmissions to unlock \nthis world!";
                missionTitle.text = " ";
            }
            else
            {
                missionInfo.text = "You need to finish Chicago \nmissions to unlock this \nworld!";
                missionTitle.text = " ";
            }
        }

        // An unlocked special level shows its story even inside a locked world, replacing the
        // message set above.
        if (gameStatus.GetUnlockedSpecialLevels().Contains(selectedLevel))
        {
            missionInfo.transform.localPosition = new Vector3(missionInfo.transform.localPosition.x, 0.37f, missionInfo.transform.localPosition.z);

            textManager.GetTextToMatchCollider("storyLevel" + selectedLevel + "_id", missionInfo);
            missionTitle.text = textManager.GetText("titleLevel" + selectedLevel + "_id");

        }


        // Stars are shown as a prefix, e.g. 2 achieved turns on icons 0 and 1 and turns off icon
        // 2.
        nrOfStarsToShow = gameStatus.GetStarsAchievedPerLevel(selectedLevel);
        for (int i = 0; i < nrOfStarsToShow; i++)
        {
            allStars[i].SetActive(true);
        }

        for (int i = nrOfStarsToShow; i < 3; i++)
        {
            allStars[i].SetActive(false);
        }

        // Regular levels show "$achieved / total" coins; special levels clear the line.
        if (!specialLevelsLevelSelect.Contains(selectedLevel))
        {
            coinsInfo.text = "$" + gameStatus.GetCoinsAchievedPerLevel(selectedLevel) + " / " + gameStatus.GetCoinsLevel(selectedLevel);
        }
        else
        {
            coinsInfo.text = string.Empty;
        }

    }

    /// <summary>
    /// Button names carry the action: "World_N" and "Level_N" pass their names on for parsing, and
    /// the others are matched against AllButtons enum names. The checks are separate ifs, not
    /// else-ifs.
    /// </summary>
    public override void PerformClickActions(GameObject button)
    {
        base.PerformClickActions(button);

        if (button.name.Contains("World_"))
        {
            print(button.name);

            soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
            CheckCurrentWorld(button.name);
        }

        if (button.name.Contains("Level_"))
        {
            soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
            CheckLevel(button.name);
        }

        if (button.name == AllButtons.NextButton_SelectLevel.ToString())
        {
            soundManager.AddFxSound(SoundNames.ButtonGeneric, false);

            gameStatus.refill = GameStatus.Refill.selectLevel;

            // Starting a level needs at least 1 fuel. The value is cached from gameStatus and kept
            // current by CheckFuel.
            if (fuel  >= 1)
            {

                // Subscribing here removes the navigation bar once the loading animation reports
                // its positive transition done; the handler unsubscribes itself.
                GameObject.Find("ScriptsHolder").GetComponent<LoadingAnimationManager>().onPositiveTransitionDone += DestroyNavigationBar;

                LoadNextScene();
                DisableButtons();
            }
            else
            {
                // This replaces the selectLevel refill value set above before the refill popup
                // opens.
                gameStatus.refill = GameStatus.Refill.addFuel;
                soundManager.AddFxSound(SoundNames.ButtonGeneric, false);

                LoadPopup(PopupNames.Refill_Popup.ToString(), gameObject);
                DisableInterface();

                #region ShopWireless.cs 
                // I am disable all the buttons waithc are on top of the current popUp
                if (GameObject.Find("Shop"))
                {
                    GameObject.Find("Shop").GetComponent<ShopController>().RemoveEvents();
                    GameObject.Find("Shop").GetComponent<ShopController>().DisableInterface();
                }

                #endregion

                #region ShopAmmo.cs
                if (GameObject.Find("SelectLevel"))
                {
                    GameObject.Find("SelectLevel").GetComponent<SelectLevelController>().DisableInterface();
                }

                #endregion

                #region ShopLives.cs
                if (GameObject.Find("Upgrades"))
                {
                    GameObject.Find("Upgrades").GetComponent<UpgradesController>().DisableInterface();
                }
                #endregion
            }
        }

        if (button.name == AllButtons.BackButton_NavBar.ToString())
        {
            soundManager.AddFxSound(SoundNames.ButtonGeneric, false);

            // The same pattern as the Next button: the navigation bar is destroyed when the
            // transition to SelectCharacter finishes.
            GameObject.Find("ScriptsHolder").GetComponent<LoadingAnimationManager>().onPositiveTransitionDone += DestroyNavigationBar;

            LoadNewInterface(GUIInterfaceNames.SelectCharacter.ToString(), gameObject, true, LoadingDirection.RightToLeft, LoadingGraphics.LoadingPrefab.ToString());
            DisableButtons();
        }
    }

    /// <summary>
    /// One-shot handler: it removes itself from onPositiveTransitionDone before destroying the bar,
    /// so later transitions do not call it again.
    /// </summary>
    void DestroyNavigationBar()
    {
        Debug.Log("DestroyNavigationBar + " + this.gameObject);

        GameObject.Find("ScriptsHolder").GetComponent<LoadingAnimationManager>().onPositiveTransitionDone -= DestroyNavigationBar;

        Destroy(navigationbarGO);
    }

        /// <summary>
        /// Special levels and level 0 load directly. For any other level, the upgrade value
        /// recorded for it is compared with the one for the level before it. If they match, or the
        /// level is already done, the level loads; otherwise the Upgrades interface opens in the
        /// Garage scene. Example: upgrade 2 for level 5 against 1 for level 4, with level 5 not
        /// done, goes to the garage.
        /// </summary>
        void LoadNextScene()
    {
        if (specialLevelsLevelSelect.Contains(selectedLevel))
        {
            LoadSceneFromLevelSelect();
        }
        else
        {
            if (selectedLevel != 0)
            {
                if (gameStatus.GetCurrentLevelUpgrade(selectedLevel) == gameStatus.GetCurrentLevelUpgrade(selectedLevel - 1) || gameStatus.GetDoneLevelStatus(selectedLevel))
                {
                    LoadSceneFromLevelSelect();
                }
                else
                {
                    LoadInterfaceInNewScene(SceneNames.Garage.ToString(),
                    GUIInterfaceNames.Upgrades.ToString(),
                    true,
                    LoadingDirection.LeftToRight,
                    LoadingGraphics.LoadingPrefab.ToString());
                }

            }
            else
            {
                LoadSceneFromLevelSelect();
            }
        }
    }

    void LoadSceneFromLevelSelect()
    {
        // Integer division gives the world of the level, e.g. 10 levels per world and level 23
        // give screen 2.
        int screenId = levelToLoad / gameStatus.totalLevelsPerWorld;

        // The first time a world is entered, its story screen is marked as shown and saved before
        // the Story interface loads; later entries load the level scene directly.
        if (!gameStatus.ShowStoryScreen(screenId))
        {
            gameStatus.SetStoryScreen(screenId);
            gameStatus.SaveGameStatus();
            LoadInterfaceInNewScene(SceneNames.MainScene.ToString(),
                                        GUIInterfaceNames.Story.ToString(),
                                        true,
                                        LoadingDirection.LeftToRight,
                                        LoadingGraphics.LoadingPrefab.ToString());

        }
        else
        {
            LoadNewScene("Level" + levelToLoad, true, LoadingDirection.LeftToRight, LoadingGraphics.LoadingPrefab.ToString());
        }

    }

    /// <summary>
    /// Shows the selected world's level holder, sets the background sprite, skins the world
    /// buttons, then calls UpdateLevelTextures. selectedWorld must be a valid index into
    /// allButtonsHolder.
    /// </summary>
    void UpdateWorldTextures()
    {
        for (int i = 0; i < allButtonsHolder.Count; i++)
        {
            if (i == selectedWorld)
            {
                allButtonsHolder[i].SetActive(true);
            }
            else
            {
                allButtonsHolder[i].SetActive(false);
            }
        }

        // The holder's buttons are hidden so that MakeAnimation can reveal them again.
        levelButtonsHolder = allButtonsHolder[selectedWorld].transform;
        for (int i = 0; i < levelButtonsHolder.childCount; i++)
        {
            levelButtonsHolder.GetChild(i).gameObject.SetActive(false);
        }
        
        // Any world number above 1 uses the World2 background.
        if (selectedWorld == 0)
        {
                activeWorld.GetComponent<SpriteRenderer>().sprite = possibleProfileWorldTexture.World0;
                comingSoon.SetActive(false);
        }
        else if (selectedWorld == 1)
        {
            activeWorld.GetComponent<SpriteRenderer>().sprite = possibleProfileWorldTexture.World1;
            comingSoon.SetActive(false);
        }
        else
        {
            activeWorld.GetComponent<SpriteRenderer>().sprite = possibleProfileWorldTexture.World2;
            comingSoon.SetActive(false);
        }

        #region Setup wolrd textures

        // World buttons are named "prefix_N". The checks run in order, so a later match overrides
        // the texture and color set by an earlier one. Example with currentWorld 1 and
        // selectedWorld 0: button 0 gets done then selected (white), button 1 current (grey), and
        // button 2 locked (grey).
        for (int i = 0; i < worldButtonsHolder.childCount; i++)
		{
            int buttonWorldNr = -1;
            int.TryParse(worldButtonsHolder.GetChild(i).name.Split('_')[1], out buttonWorldNr);

            if (buttonWorldNr == currentWorld)
            {
                UpdateChildrenWorld(worldButtonsHolder.GetChild(i), possibleWorldTextures.currentTexture, false, false);

                world[buttonWorldNr].color = new Color(0.48f, 0.48f, 0.48f);
            }

            if (buttonWorldNr < currentWorld)
            {
                UpdateChildrenWorld(worldButtonsHolder.GetChild(i), possibleWorldTextures.doneTexture, false, false);

                world[buttonWorldNr].color = new Color(0.48f, 0.48f, 0.48f);
            }

            if (buttonWorldNr == selectedWorld)
            {
                world[buttonWorldNr].color = new Color(1f, 1f, 1f);

                UpdateChildrenWorld(worldButtonsHolder.GetChild(i), possibleWorldTextures.selectedTexture, false, false);
            }

            if (buttonWorldNr > currentWorld && buttonWorldNr != selectedWorld)
            {
                world[buttonWorldNr].color = new Color(0.48f, 0.48f, 0.48f);

                UpdateChildrenWorld(worldButtonsHolder.GetChild(i), possibleWorldTextures.lockedTexture, false, false);
            }
        }

        #endregion

        UpdateLevelTextures();
    }

    /// <summary>
    /// Level buttons are named "prefix_N" with N local to the world. The global index is
    /// selectedWorld * totalLevelsPerWorld + N, e.g. world 1 with 10 per world and button 3 gives
    /// 13. The passes below run in order and later ones override the sprite, text, lock and
    /// collider set by earlier ones.
    /// </summary>
    void UpdateLevelTextures()
    {
        if (levelButtonsHolder != null)
        {
            for (int i = 0; i < levelButtonsHolder.childCount; i++)
            {
                int buttonNr = -1;
                int.TryParse(levelButtonsHolder.GetChild(i).name.Split('_')[1], out buttonNr);
                buttonNr = selectedWorld * gameStatus.totalLevelsPerWorld + buttonNr;

                int starsAchieved = gameStatus.GetStarsAchievedPerLevel(buttonNr);
           
                bool isLocked = gameStatus.GetLockedLevelStatus(buttonNr);

                // At the current level, the done texture shows once any star is earned and the
                // available texture shows otherwise.
                if (buttonNr == currentLevel)
                {
                    if (starsAchieved != 0)
                    {
                        UpdateChildren(levelButtonsHolder.GetChild(i), possibleLevelTextures.doneTexture, false, true, false);
                    }
                    else {

                        UpdateChildren(levelButtonsHolder.GetChild(i), possibleLevelTextures.availableTexture, false, true, false);
                    }

                }

                if (buttonNr < currentLevel)
                {
                    UpdateChildren(levelButtonsHolder.GetChild(i), possibleLevelTextures.doneTexture, false, true, false);
                }

                if (buttonNr == selectedLevel)
                {

                    UpdateChildren(levelButtonsHolder.GetChild(i), possibleLevelTextures.selectedTexture, false, true, false);
                }

                // Past the current level, special levels keep their collider so a click can reach
                // the buy popup in CheckLevel; ordinary locked levels get their collider disabled
                // and cannot be clicked.
                if (buttonNr > currentLevel)
                {
                    if (specialLevelsLevelSelect.Contains(buttonNr))
                    {
                        UpdateChildren(levelButtonsHolder.GetChild(i), possibleLevelTextures.specialTexture, true, false, false);
                    }
                    else
                    {
                        UpdateChildren(levelButtonsHolder.GetChild(i), possibleLevelTextures.lockedTexture, true, false, true);
                    }
                }

                // The last pass for special levels: their locked state decides the texture
                // whatever the passes above chose, and an unlocked one that is selected gets the
                // selected special sprite.
                if (specialLevelsLevelSelect.Contains(buttonNr))
                {
                    if (gameStatus.GetLockedLevelStatus(buttonNr))
                    {
                        UpdateChildren(levelButtonsHolder.GetChild(i), possibleLevelTextures.specialTexture, true, false, false);
                    }
                    else
                    {
                        UpdateChildren(levelButtonsHolder.GetChild(i), possibleLevelTextures.specialTextureUnlocked, false, true, false);

                        if (buttonNr == selectedLevel)
                        {
                            UpdateChildren(levelButtonsHolder.GetChild(i), possibleLevelTextures.specialTextureSelected, false, true, false);
                        }
                    }
                }
            }
        }
    }

    public override void EnableButtons()
    {
        Debug.Log("EnableButtons SelectLevelController");

        base.EnableButtons();
    }

    /// <summary>
    /// Re-enables both this screen and the navigation bar; SetValues calls it at the end of the
    /// intro animation.
    /// </summary>
    void ShowRate()
    {
        EnableButtons();
        navigationBarControler.EnableButtons();
    }

    /// <summary>
    /// The sprite and collider are set on every direct child. Text and lock icons are looked up
    /// only under the first child and matched by "_Text" and "_Locked" in their names. hideText and
    /// hideLock deactivate them, and false reactivates them.
    /// </summary>
    void UpdateChildren(Transform parent, Sprite sprite, bool hideText, bool hideLock, bool disableColider)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            parent.GetChild(i).GetComponent<SpriteRenderer>().sprite = sprite;

            if (disableColider)
            {
                parent.GetChild(i).GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                parent.GetChild(i).GetComponent<BoxCollider>().enabled = true;
            }

            for (int j = 0; j < parent.GetChild(0).childCount; j++)
            {
                if (parent.GetChild(0).GetChild(j).name.Contains("_Text"))
                {
                    if (hideText)
                    {
                        parent.GetChild(0).GetChild(j).gameObject.SetActive(false);
                    }
                    else
                    {
                        parent.GetChild(0).GetChild(j).gameObject.SetActive(true);
                    }
                }

                if (parent.GetChild(0).GetChild(j).name.Contains("_Locked"))
                {
                    if (hideLock)
                    {
                        parent.GetChild(0).GetChild(j).gameObject.SetActive(false);
                    }
                    else
                    {
                        parent.GetChild(0).GetChild(j).gameObject.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The child named like its parent is the clickable graphic: it gets the sprite, and hideText
    /// also switches off its collider. The other children are text or lock icons, toggled by name
    /// as in UpdateChildren.
    /// </summary>
    void UpdateChildrenWorld(Transform parent, Sprite sprite, bool hideText, bool hideLock)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            if (parent.GetChild(i).name == parent.name)
            {
                parent.GetChild(i).GetComponent<SpriteRenderer>().sprite = sprite;

                if (hideText)
                {
                    parent.GetChild(i).GetComponent<BoxCollider>().enabled = false;
                }
                else
                {
                    parent.GetChild(i).GetComponent<BoxCollider>().enabled = true;
                }
            }
            else
            {
                if (parent.GetChild(i).name.Contains("_Text"))
                {
                    if (hideText)
                    {
                        parent.GetChild(i).gameObject.SetActive(false);
                    }
                    else
                    {
                        parent.GetChild(i).gameObject.SetActive(true);
                    }
                }


                if (parent.GetChild(i).name.Contains("_Locked"))
                {
                    if (hideLock)
                    {
                        parent.GetChild(i).gameObject.SetActive(false);
                    }
                    else
                    {
                        parent.GetChild(i).gameObject.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Parses the world number from "World_N", records the panel position and blocks input. It then
    /// starts the chain MakeReverseAnimation, InitialFade, ShowStoryAnimation and ShowInfoHolder,
    /// which redraws the new world and restores input.
    /// </summary>
    void CheckCurrentWorld(string name)
    {
        lastSelectedWorld = selectedWorld;
        int.TryParse(name.Split('_')[1], out selectedWorld);

        initialPoz = infoHolder.transform.position;

        DisableButtons();
        navigationBarControler.DisableButtons();

        ReverseFade();
    }

    /// <summary>
    /// Converts the clicked local number to a global index, e.g. world 2, 10 per world and
    /// "Level_4" give 24, stored in both selectedLevel and levelToLoad.
    /// </summary>
    void CheckLevel(string name)
    {
        intermediaryLevel = levelToLoad;
        intemerdiarySelectedLevel = selectedLevel;

        int.TryParse(name.Split('_')[1], out selectedLevel);

        levelToLoad = selectedWorld * gameStatus.totalLevelsPerWorld + selectedLevel;
        selectedLevel = levelToLoad;

        initialPoz = infoHolder.transform.position;
        
          // A click is handled if the world is reached or gameStatus does not report everything as
          // locked.
          if (selectedWorld <= currentWorld || !gameStatus.GetIsAllLocked())
        {
            Debug.Log("daca selected world <= currentworld");

             if (specialLevelsLevelSelect.Contains(selectedLevel))
            {
            
                // A locked special level hands its index to gameStatus and opens the buy popup.
                // The previous selection is restored so the highlight and the level to load stay
                // unchanged.
                if (gameStatus.GetLockedLevelStatus(selectedLevel))
                {
                    Debug.Log("aici dau load la popUp");
                    gameStatus.SetSelectedLevel(selectedLevel);
                    LoadPopup(PopupNames.BuyLevelSpecial_Popup.ToString(), gameObject);
                    levelToLoad = intermediaryLevel;
                    selectedLevel = intemerdiarySelectedLevel;
                }
                else
                {
                    Debug.Log("Daca nu intru si fac animatie");
                    DisableButtons();
                    navigationBarControler.DisableButtons();
                    soundManager.AddFxSound(SoundNames.WhoosOut, false);
                    // The panel slides 5 units right over 0.3 s, and the tween then calls
                    // InfoHolderHidden by name. UpdateLevelTextures below redraws the highlight at
                    // once.
                    GameManager.Instance.GetTweenAnimationManager().MakeTween(MoveTween.MoveTo, infoHolder, initialPoz.x + 5, initialPoz.y, initialPoz.z, 0.3f, iTween.EaseType.easeInOutExpo, false, "InfoHolderHidden", gameObject);

                    UpdateLevelTextures();
                }
            }
            else
            {
                Debug.Log("Daca nu intru si fac animatie");
                DisableButtons();
                   navigationBarControler.DisableButtons();
                    soundManager.AddFxSound(SoundNames.WhoosOut, false);
                GameManager.Instance.GetTweenAnimationManager().MakeTween(MoveTween.MoveTo, infoHolder, initialPoz.x + 5, initialPoz.y, initialPoz.z, 0.3f, iTween.EaseType.easeInOutExpo, false, "InfoHolderHidden", gameObject);

                UpdateLevelTextures();
            }
        }
        else
        {
            // In a world that is not reached, only a locked special level rolls the selection
            // back.
            if (specialLevelsLevelSelect.Contains(selectedLevel))
            {

                if (gameStatus.GetLockedLevelStatus(selectedLevel))
                {
                    Debug.Log("Sunt blocat si nu poti da click pe mine!!!!");
                    levelToLoad = intermediaryLevel;
                    selectedLevel =  intemerdiarySelectedLevel;
                }
            }
        }
     
    }

    public override void Update()
    {
        base.Update();
    }

    /// <summary>
    /// Tween completion target: it starts sliding the panel back to initialPoz over 0.5 s and
    /// rewrites the text while the slide runs. ShowInfoHolder then restores input.
    /// </summary>
    void InfoHolderHidden()
    {
        soundManager.AddFxSound(SoundNames.WhoosIn, false);
        GameManager.Instance.GetTweenAnimationManager().MakeTween(MoveTween.MoveTo, infoHolder, initialPoz.x , initialPoz.y, initialPoz.z, 0.5f, iTween.EaseType.easeInOutExpo, false, "ShowInfoHolder", gameObject);

        DisableButtons();
        UpdateText();
    }

    void ShowInfoHolder()
    {
        EnableButtons();
        navigationBarControler.EnableButtons();
    }

    /// <summary>
    /// Reached from MakeReverseAnimation; the slide-out ends by calling ShowStoryAnimation by name.
    /// </summary>
    void InitialFade()
    {
        Debug.Log("INITIAL FADE");

        soundManager.AddFxSound(SoundNames.WhoosOut, false);
        GameManager.Instance.GetTweenAnimationManager().MakeTween(MoveTween.MoveTo, infoHolder, initialPoz.x + 5, initialPoz.y, initialPoz.z, 0.5f, iTween.EaseType.easeInOutExpo, false, "ShowStoryAnimation", gameObject);

    }

    void InitialFadeEmpty()
    {
        Debug.Log("InitialFadeEmpty");
    }

    void ReverseFade()
    {
        Debug.Log("REVERSE FADE");
        StartCoroutine(MakeReverseAnimation());
    }

    /// <summary>
    /// By now selectedWorld holds the new world, so UpdateWorldTextures switches to its holder and
    /// hides its buttons before the intro reveal plays again.
    /// </summary>
    void ShowStoryAnimation()
    {
        UpdateWorldTextures();
        UpdateText();

        soundManager.AddFxSound(SoundNames.WhoosIn, false);
        GameManager.Instance.GetTweenAnimationManager().MakeTween(MoveTween.MoveTo, infoHolder, initialPoz.x, initialPoz.y, initialPoz.z, 0.5f, iTween.EaseType.easeInOutExpo, false, "ShowInfoHolder", gameObject);

        StartCoroutine("MakeAnimation");
    }

    /// <summary>
    /// Reveals the hidden buttons one by one. Within each button, only children whose name splits
    /// on '_' into exactly two parts get the "StartAnimation" trigger, 0.02 s apart. Input is
    /// disabled again at each step, and SetValues is invoked by name 0.3 s after the last one.
    /// </summary>
    IEnumerator MakeAnimation()
    {
        for (int i = 0; i < levelButtonsHolder.childCount; i++)
		{
            DisableButtons();
            navigationBarControler.DisableButtons();

            levelButtonsHolder.GetChild(i).gameObject.SetActive(true);

            for (int j = 0; j < levelButtonsHolder.GetChild(i).childCount; j++)
			{
                if (levelButtonsHolder.GetChild(i).GetChild(j).name.Split('_').Length == 2)
                {
                    levelButtonsHolder.GetChild(i).GetChild(j).GetComponent<Animator>().enabled = true;
                    levelButtonsHolder.GetChild(i).GetChild(j).GetComponent<Animator>().SetTrigger("StartAnimation");

                    yield return new WaitForSeconds(0.02f);
                }               
            }         
        }

        Invoke("SetValues", 0.3f);
    }

    void SetValues()
    {
        isMakingAnimation = false;

        ShowRate();
    }

    /// <summary>
    /// The same walk with "ReverseAnimation", run on the holder that is still shown, i.e. the old
    /// world's buttons, since UpdateWorldTextures has not run yet. It then continues with
    /// InitialFade.
    /// </summary>
    IEnumerator MakeReverseAnimation()
    {
        for (int i = 0; i < levelButtonsHolder.childCount; i++)
        {
            DisableButtons();

            navigationBarControler.DisableButtons();

            levelButtonsHolder.GetChild(i).gameObject.SetActive(true);

            for (int j = 0; j < levelButtonsHolder.GetChild(i).childCount; j++)
            {
                if (levelButtonsHolder.GetChild(i).GetChild(j).name.Split('_').Length == 2)
                {
                    levelButtonsHolder.GetChild(i).GetChild(j).GetComponent<Animator>().enabled = true;
                    levelButtonsHolder.GetChild(i).GetChild(j).GetComponent<Animator>().SetTrigger("ReverseAnimation");

                    yield return new WaitForSeconds(0.02f);
                }
            }
        }

        InitialFade();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        gameStatus.onApplyFuel -= CheckFuel;

        gameStatus.onApplyLevelSpecial -= CheckLevelSpecialState;

        // The last levelToLoad is saved as the selected level, so leaving the screen keeps the
        // choice.
        gameStatus.SetSelectedLevel(levelToLoad);
        gameStatus.SaveGameStatus();
    }

    /// <summary>
    /// Mirrors the navigation bar's back button: the bar is destroyed when the transition finishes
    /// and input is blocked until then.
    /// </summary>
    public override void BackButtonPresssed()
    {
        base.BackButtonPresssed();


        GameObject.Find("ScriptsHolder").GetComponent<LoadingAnimationManager>().onPositiveTransitionDone += DestroyNavigationBar;

        LoadNewInterface(GUIInterfaceNames.SelectCharacter.ToString(), gameObject, true, LoadingDirection.RightToLeft, LoadingGraphics.LoadingPrefab.ToString());
                            DisableButtons();
    }

	#endregion
}
