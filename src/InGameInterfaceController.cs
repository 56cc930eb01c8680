/*
 * Drives the in-game HUD. On start it locates the control widgets and the time and coin readouts,
 * and it subscribes to the tutorial popup's control-change event. Each frame, Update pins the top
 * and bottom panels to the screen edges, refreshes the time and coin text, shows the one-time
 * reverse tooltip, and switches between touch and PC input. A control-style change slides the left
 * and right control holders 5 units off screen, swaps the widgets in ChangeState from the tween's
 * completion method, and then slides them back. Clicks open the in-game menu, toggle the rear
 * camera or open the camera settings.
 */
using UnityEngine;

public class InGameInterfaceController : GenericInterfaceController
{

    public GameObject top;
    public GameObject bottomLeft;
    public GameObject bottomRight;
    public GameObject tooltipRearView;
    public GameObject tooltipCamera;

    private GameObject steeringWheel;
    private GameObject slider;
    private TextMesh timeText;
    private TextMesh coinsText;
    /// <summary>
    /// Holds the two arrow buttons, which Start fills from objects named ArrowControl0 and
    /// ArrowControl1; the loops use this array's length as their bound.
    /// </summary>
    private GameObject[] arrows = new GameObject[2];
    /// <summary>
    /// True selects the steering wheel plus slider and false selects the arrow buttons; the value
    /// is read from gameStatus in Start and read again when the tutorial changes the control.
    /// </summary>
    private bool isSteeringWheel;
    private int coins;
    private TimeManager timeManager;

    /// <summary>
    /// Records which camera the CameraStatus button will switch away from; it starts true, so the
    /// first press turns the back camera on.
    /// </summary>
    private bool cameraFrontOn;
    private GameObject rightSideHolder;
    private GameObject leftSideHolder;
    GameObject tutorial;
    TutorialPopUp tutorialPopUp;
    DamageManager damageManager;
    /// <summary>
    /// Start sets this when the rear tooltip has never been shown; Update shows the tooltip on the
    /// first reverse, and ShowRearTutorial clears the flag so the tooltip appears once.
    /// </summary>
    bool showRearTutorial;

    /// <summary>
    /// DisableControlls saves the control setting here and EnableControlls writes it back, so
    /// switching to PC input and back restores the player's choice.
    /// </summary>
    bool currentControll;
    ISound soundManager;

    /// <summary>
    /// True once the hide tween has finished, and false again when the show tween completes.
    /// </summary>
    bool controllsHidden;

    public override void Start()
    {
        base.Start();
        
        Debug.Log("Name Level Manager" + LevelManager.Instance.gameObject.name);
        damageManager = new DamageManager();
        damageManager.InitalizareStart();

        soundManager = GameManager.Instance.GetSoundManager();


        gameStatus.SetLastInterface(this.gameObject.name);
        gameStatus.SetCurrentInterface(this.gameObject.name);


        // The tutorial popup is optional; a control change made in it reaches
        // HandleonChangeControl only when the popup exists.
        tutorial = GameObject.Find("Tutorial_Popup");
        if (tutorial != null)
        {
             tutorialPopUp = tutorial.GetComponent<TutorialPopUp>();
            tutorialPopUp.onChangeControl += HandleonChangeControl;

        }
     

		// When any popup closes on the loader, this unsubscribes from the tutorial, so later
		// control changes no longer start the hide-and-swap animation.
		loader.onPopupWasClosed += StopListeningToTutorial;

        for (int i = 0; i < arrows.Length; i++)
        {
            // GameObject.Find returns null for a missing name, so each of these objects must exist
            // in the scene or the following .gameObject access throws.
            arrows[i] = GameObject.Find("ArrowControl" + i).gameObject;
        }
        steeringWheel = GameObject.Find("SteeringWheel").gameObject;
        slider = GameObject.Find("SliderButtonHolder").gameObject;

        rightSideHolder = GameObject.Find("ControllsRight");
        leftSideHolder = GameObject.Find("ControllsLeft");

        // Special levels have no time readout, so timeText stays null there; Update checks the
        // same flag before writing to it.
        if (!LevelManager.Instance.isSpecialLevel)
        {
            timeText = GameObject.Find("TimeNumber").GetComponent<TextMesh>();
        }
        
        coinsText = GameObject.Find("MoneyNumber").GetComponent<TextMesh>();

        timeManager = LevelManager.Instance.GetTimeManager();

        cameraFrontOn = true;

        gameStatus.refill = GameStatus.Refill.inGameInterface;

        // The tooltip setup runs only when a camera tooltip is assigned, and tooltipRearView is
        // also used inside this block, so both tooltips must be assigned together.
        if (tooltipCamera != null) 
		{
			if (!gameStatus.savedProperties.tooltipCamera)
			{
                // The camera tooltip appears 10 seconds into the level, and only until it is seen,
                // because ShowCameraTutorial marks it in the saved properties.
                Invoke("ShowCameraTutorial", 10f);
			}
			if (!gameStatus.savedProperties.tooltipRear)
			{
				showRearTutorial = true;
			}
			tooltipRearView.SetActive(false);
			tooltipCamera.SetActive(false);
		}

        // ChangeState shows the widgets for the stored control style; on PC, the holders are then
        // slid off screen and the control setting is cleared to false.
        isSteeringWheel = gameStatus.GetCurrentControl();

        ChangeState();

        if (gameStatus.isPc)
        {
            DisableControlls();
        }

    }

    /// <summary>
    /// Start invokes this by name. It marks the tooltip as seen and requests a save so the tooltip
    /// is not scheduled again, and it hides the rear tooltip so only one tooltip is visible.
    /// </summary>
    void ShowCameraTutorial()
    {
        tooltipCamera.SetActive(true);
        gameStatus.savedProperties.tooltipCamera = true;
        gameStatus.requestGeneralSave = true;
        if (tooltipRearView)
        {
            tooltipRearView.SetActive(false);
        }
    }

    /// <summary>
    /// Clearing showRearTutorial first stops Update from calling this again on the next reversing
    /// frame; the saving mirrors ShowCameraTutorial.
    /// </summary>
    void ShowRearTutorial()
    {
        showRearTutorial = false;
        tooltipRearView.SetActive(true);
        if (tooltipCamera)
        {
            tooltipCamera.SetActive(false);
        }

        gameStatus.savedProperties.tooltipRear = true;
        gameStatus.requestGeneralSave = true;

    }

    /// <summary>
    /// Applies isSteeringWheel to the widgets, showing either the steering wheel and slider with
    /// the arrows hidden, or the two arrows alone. It runs at start and while the holders are off
    /// screen, so the swap is not seen.
    /// </summary>
    void ChangeState()
    {
        if (isSteeringWheel)
        {
            steeringWheel.SetActive(true);
            slider.SetActive(true);
            for (int i = 0; i < arrows.Length; i++)
            {
                arrows[i].SetActive(false);
            }
        }
        else
        {
            steeringWheel.SetActive(false);
            slider.SetActive(false);
            for (int i = 0; i < arrows.Length; i++)
            {
                arrows[i].SetActive(true);
            }
        }
        Debug.Log("aici schimb controlul");
    }

    /// <summary>
    /// The closed popup is not inspected, so any close ends the subscription; the null check covers
    /// scenes without a tutorial.
    /// </summary>
    void StopListeningToTutorial(GameObject parent)
	{
        if (tutorialPopUp != null)
        {
            tutorialPopUp.onChangeControl -= HandleonChangeControl;
        }
    }

    /// <summary>
    /// Only reads the new control here; the widgets swap later in ControllsHidded, after
    /// HideControlls has slid the holders out.
    /// </summary>
    void HandleonChangeControl()
    {

        isSteeringWheel = gameStatus.GetCurrentControl();
        HideControlls();
    }

    /// <summary>
    /// Remembers the current control, forces it to false in game status, and slides the left holder
    /// 5 units left and the right holder 5 units right over 1 second. The offset is relative to the
    /// current position, while EnableControlls returns the holders to a fixed spot.
    /// </summary>
    void DisableControlls()
    {

        Debug.Log("Disable Controlls");
        currentControll = gameStatus.GetCurrentControl();

        gameStatus.SetCurrentControl(false);

        // The string argument names a method on this object, which is passed to the tween as its
        // completion method; DoNothing is empty.
        GameManager.Instance.GetTweenAnimationManager().MakeTween(MoveTween.MoveTo, leftSideHolder
            , leftSideHolder.transform.localPosition.x - 5f, leftSideHolder.transform.localPosition.y, leftSideHolder.transform.localPosition.z, 1f, iTween.EaseType.easeInOutExpo, true, "DoNothing", this.gameObject, 0, "");

        GameManager.Instance.GetTweenAnimationManager().MakeTween(MoveTween.MoveTo, rightSideHolder
            , rightSideHolder.transform.localPosition.x + 5f, rightSideHolder.transform.localPosition.y, rightSideHolder.transform.localPosition.z, 1f, iTween.EaseType.easeInOutExpo, true, "DoNothing", this.gameObject, 0, "");

    }


    /// <summary>
    /// Reverses DisableControlls: it restores the saved control and moves both holders to local
    /// position (0, 7.18, 0). Only the left tween completes in DoNothingEnable.
    /// </summary>
    void EnableControlls()
    {
        Debug.Log("Enable Controlls");

        DebugMessages.Write("currentControl EnableControlls " + currentControll);
        gameStatus.SetCurrentControl(currentControll);
        DebugMessages.Write("ameStatus.GetCurrentControl() EnableControlls " + gameStatus.GetCurrentControl());

        GameManager.Instance.GetTweenAnimationManager().MakeTween(MoveTween.MoveTo, leftSideHolder
            , 0f, 7.18f, 0f, 1f, iTween.EaseType.easeInOutExpo, true, "DoNothingEnable", this.gameObject, 0, "");

        GameManager.Instance.GetTweenAnimationManager().MakeTween(MoveTween.MoveTo, rightSideHolder
            , 0f, 7.18f, 0f, 1f, iTween.EaseType.easeInOutExpo, true, "DoNothing", this.gameObject, 0, "");

    }

    void DoNothing()
    {
    }

    /// <summary>
    /// Runs after the left holder is back. When the restored control is the steering wheel and the
    /// level object has no SteeringWheelController yet, it adds one along with a SliderController
    /// and hands both to the player's Car; the null check stops duplicates on later switches.
    /// </summary>
    void DoNothingEnable()
    {
        Debug.Log("currentControl DoNothingEnable " + gameStatus.GetCurrentControl());
        if (currentControll)
        {
            Debug.Log("LevelManager.Instance.gameObject.GetComponent<SteeringWheelController>() " + LevelManager.Instance.gameObject.GetComponent<SteeringWheelController>());
            if (LevelManager.Instance.gameObject.GetComponent<SteeringWheelController>() == null)
            {
                LevelManager.Instance.playerGo.GetComponent<Car>().SetControll(LevelManager.Instance.gameObject.AddComponent<SteeringWheelController>(), LevelManager.Instance.gameObject.AddComponent<SliderController>());
                DebugMessages.Write("Intru aici de 100 de ori");
            }
        }
    }

    /// <summary>
    /// First half of a control swap: the same outward slide as DisableControlls, but both tweens
    /// complete in ControllsHidded, which swaps the widgets and starts ShowControlls.
    /// </summary>
    void HideControlls()
    {
        Debug.Log("HIDE CONTROLLS");
        GameManager.Instance.GetTweenAnimationManager().MakeTween(MoveTween.MoveTo, leftSideHolder
           , leftSideHolder.transform.localPosition.x - 5f, leftSideHolder.transform.localPosition.y, leftSideHolder.transform.localPosition.z, 1f, iTween.EaseType.easeInOutExpo, true, "ControllsHidded", this.gameObject, 0, "");

        GameManager.Instance.GetTweenAnimationManager().MakeTween(MoveTween.MoveTo, rightSideHolder
            , rightSideHolder.transform.localPosition.x + 5f, rightSideHolder.transform.localPosition.y, rightSideHolder.transform.localPosition.z, 1f, iTween.EaseType.easeInOutExpo, true, "ControllsHidded", this.gameObject, 0, "");
    }

    /// <summary>
    /// Second half of the swap: slides both holders back to (0, 7.18, 0) and ends in
    /// ControllsShown.
    /// </summary>
    void ShowControlls()
    {
        Debug.Log("SHOW CONTROLLS");
        GameManager.Instance.GetTweenAnimationManager().MakeTween(MoveTween.MoveTo, leftSideHolder
            , 0f, 7.18f, 0f, 1f, iTween.EaseType.easeInOutExpo, true, "ControllsShown", this.gameObject, 0, "");

        GameManager.Instance.GetTweenAnimationManager().MakeTween(MoveTween.MoveTo, rightSideHolder
            , 0f, 7.18f, 0f, 1f, iTween.EaseType.easeInOutExpo, true, "ControllsShown", this.gameObject, 0, "");

    }

    void ControllsHidded()
    {

        // The widgets are swapped before the slide-in starts, so the holders return already
        // showing the new control.
        ChangeState();
        ShowControlls();
        controllsHidden = true;

    }

    void ControllsShown()
    {
        controllsHidden = false;
    }




    /// <summary>
    /// Matches the clicked object's name against the AllButtons names, and each branch plays the
    /// generic button sound.
    /// </summary>
    public override void PerformClickActions(GameObject button)
    {

        if (button.name == AllButtons.MenuButton_InGameInterface.ToString())
        {
            Debug.Log("Load Menu");
            soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
            OpenMenu();
        }
        if (button.name == AllButtons.CameraStatusButton_InGameInterface.ToString())
        {
            Debug.Log("Status Camera");

            if (tooltipRearView != null)
            {
                tooltipRearView.SetActive(false);
            }

            soundManager.AddFxSound(SoundNames.ButtonGeneric, false);

            // Flips the back-camera flag on the level's camera manager; cameraFrontOn mirrors it,
            // so presses alternate front, back, front.
            if (cameraFrontOn)
            {

                LevelManager.Instance.inGameCameraManager.backCameraIsActive = true;
                cameraFrontOn = false;
            }
            else
            {
                LevelManager.Instance.inGameCameraManager.backCameraIsActive = false;
                cameraFrontOn = true;

            }

        }
        if (button.name == AllButtons.CameraSettingsButton_InGameInterface.ToString())
        {
            if (tooltipCamera != null)
            {
                tooltipCamera.SetActive(false);
            }

            soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
            Debug.Log("Settings Camera");
            // Before the camera settings popup opens, time is paused, player input is reset and
            // disabled, and the car's velocity is zeroed.
            LevelManager.Instance.PauseTime();
            LevelManager.Instance.playerGo.GetComponent<PlayerInputController>().ResetInput();
            LevelManager.Instance.playerGo.GetComponent<Rigidbody>().velocity = Vector3.zero;
            LevelManager.Instance.playerGo.GetComponent<PlayerInputController>().OnDisable();
            LoadPopup(PopupNames.SettingsCamera_Popup.ToString(), this.gameObject);
        }

    }

    /// <summary>
    /// Buttons are disabled and the game is paused before the menu popup loads. With fuel below 1,
    /// the popup gets a null parent object instead of this HUD.
    /// </summary>
    void OpenMenu()
    {
        Debug.Log("OpenMenu");
        DisableButtons();
        LevelManager.Instance.PauseGame();

        if (gameStatus.GetFuel() < 1)
        {
            LoadPopup(PopupNames.InGameMenu_Popup.ToString(), null);

        }
        else
        {
            LoadPopup(PopupNames.InGameMenu_Popup.ToString(), this.gameObject);
        }
    }

    public override void Update()
    {
            // Pins top to the screen's top edge each frame and places this HUD 3.59 units below
            // it, scaled by its local y scale; with a scale of 2, the offset is 7.18.
            if (top)
            {
                Vector3 pos = GeneralFunctions.ScreenToWorld(new Vector2(0f, Screen.height), CameraManager.guiCamera);

                top.transform.position = new Vector3(top.transform.position.x, pos.y, top.transform.position.z);
                this.transform.position = new Vector3(top.transform.position.x, top.transform.position.y - 3.59f*this.transform.localScale.y, top.transform.position.z);

            }

        if (bottomLeft)
        {
          
            // The depth is the negated camera z, which is the distance to the z = 0 plane for a
            // camera at negative z looking along +z; bottomLeft keeps its own z.
            Vector3 wPos = CameraManager.guiCamera.ScreenToWorldPoint(new Vector3(0, 0, - CameraManager.guiCamera.transform.position.z));
            bottomLeft.transform.position = new Vector3(wPos.x, wPos.y, bottomLeft.transform.position.z);

        }


        if (bottomRight)
        {
            
            // Same as bottomLeft, but anchored at the bottom-right corner (Screen.width, 0).
            Vector3 wPos = CameraManager.guiCamera.ScreenToWorldPoint(new Vector3(Screen.width, 0, - CameraManager.guiCamera.transform.position.z));
            bottomRight.transform.position = new Vector3(wPos.x, wPos.y, bottomRight.transform.position.z);

        }

        base.Update();

        if (!LevelManager.Instance.isSpecialLevel)
        {
            if (LevelManager.Instance.startGame)
            {

                // While the game runs, a negative remaining time shows as 00:00 rather than being
                // formatted.
                if (timeManager.GetFloatTime() < 0)
                {
                    timeText.text = "00:00";
                }
                else
                {
                    timeText.text = timeManager.GetFormatedTime(-1).ToString();
                }

            }
            else
            {
                // Before the start, checkpoint and last-hour levels that are neither complete nor
                // failed show the level's configured time; every other case uses the same call as
                // the running clock.
                if(LevelManager.Instance.isCheckPointsLevel || LevelManager.Instance.isLastHourDistribution)
                {
                    if (!LevelManager.Instance.levelComplete && !LevelManager.Instance.levelFailed)
                    {
                        timeText.text = timeManager.GetFormatedTime(gameStatus.GetLevelProperties().time);
                    }
                    else
                    {
                        timeText.text = timeManager.GetFormatedTime(-1).ToString();
                    }
                }
                else
                {
                    timeText.text = timeManager.GetFormatedTime(-1).ToString();
                }
            }
        }

        


        // Shows the rear tooltip on the first frame spent reversing, only while showRearTutorial
        // is still set.
        if (showRearTutorial && LevelManager.Instance.carController.isReverse)
        {
            ShowRearTutorial();
        }

        coinsText.text = LevelManager.Instance.totalCoins + " $";

        // A touch while in PC mode switches to touch input and brings the controls back; an Up
        // arrow press in touch mode switches to PC and hides them. The isPc checks make each
        // switch happen only once until the other kind of input arrives.
        if (Input.touchCount > 0 && gameStatus.isPc)
        {
            gameStatus.isPc = false;
            EnableControlls();
        }

        if (Input.GetKeyDown(KeyCode.UpArrow) && !gameStatus.isPc)
        {
            gameStatus.isPc = true;
            DisableControlls();
        }

    }

    /// <summary>
    /// viewIsEnabled keeps subscribe and unsubscribe paired, so handlers are never added twice.
    /// Removing a newly built delegate works because C# delegates compare equal by target and
    /// method.
    /// </summary>
    public override void DisableButtons()
    {
        Debug.Log(" DisableButtons InGameInterface viewIsEnabled" + viewIsEnabled);
        if (viewIsEnabled)
        {
            Debug.Log("Disable Buttons InGameInterface  " + this.gameObject.name);
            inputManager.onButtonDown -= new ButtonDown(this.PerformClickActions);
            inputManager.onBackButtonPressed -= new BackButtonPressed(this.BackButtonPresssed);

            viewIsEnabled = false;
        }

    }

    /// <summary>
    /// The input manager is pointed at the GUI camera before the handlers are attached.
    /// </summary>
    public override void EnableButtons()
    {
        Debug.Log(" EnableButtons InGameInterface viewIsEnabled" + viewIsEnabled);
        if (!viewIsEnabled)
        {
            inputManager.SetCamera(CameraManager.guiCamera);
            inputManager.onButtonDown += new ButtonDown(this.PerformClickActions);
            inputManager.onBackButtonPressed += new BackButtonPressed(this.BackButtonPresssed);
            Debug.Log("Enable Buttons InGameInterface " + this.gameObject);
            viewIsEnabled = true;
        }

    }

    /// <summary>
    /// The back button opens the same menu as the menu button, after the base handling has run.
    /// </summary>
    public override void BackButtonPresssed()
    {
        base.BackButtonPresssed();
        OpenMenu();
    }

    /// <summary>
    /// Empty override; this HUD's input handlers are attached in EnableButtons.
    /// </summary>
    public override void AddListeners()
    {

    }


}
