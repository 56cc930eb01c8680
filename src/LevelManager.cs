/*
 * Runs one level of a truck-parking game from scene start to the saved result. Start launches a
 * coroutine that waits for the game manager's loader, game status and tween services, reads the
 * level settings and type flags, spawns the truck (and a trailer for some cars), attaches car,
 * input, parking, camera and HUD components, then chains the tutorial and story popups before
 * StartGame begins play. During play, FixedUpdate feeds input to the car and polls the timer;
 * completion comes from the parking checker or the timer, and failure from the car manager or the
 * timer. On completion, stars and coins are computed, the next level may be unlocked, and progress
 * is written back to the game status and saved.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Linq;

public class LevelManager : Singleton<LevelManager>, ILevelController {
	//************* Delegate Events
	public delegate void StartGameStatus ();
	/// <summary>
	/// Raised by StartGame through TriggerStartGameStatusEvent once the popup chain has finished,
	/// so listeners learn when play actually begins.
	/// </summary>
	public event StartGameStatus onStartGameStatus;

	/// <summary>
	/// Invokes only when at least one handler is attached, because invoking a null delegate would
	/// throw.
	/// </summary>
	public void TriggerStartGameStatusEvent () {
		if (onStartGameStatus != null) {
			onStartGameStatus ();
		}
	}
	//************* 
	
	internal Car carController;
	/// <summary>
	/// Added to the player object during initialization; FixedUpdate reads its input each physics
	/// step only while startGame is true.
	/// </summary>
	internal IPlayerInput playerInputController;
	private ILoader loader;
	/// <summary>
	/// InitializareInterfata sets inGameInterface for every level type, but
	/// inGameInterfaceCheckPoint only for checkpoint levels, which are the only ones where
	/// ParkingComplete uses it.
	/// </summary>
	internal GenericInterfaceController inGameInterface;
	internal InGameInterfaceCheckPoint inGameInterfaceCheckPoint;
	private GameObject inGameInterfaceGo;
	internal CarManager carManager;
	internal GameStatus gameStatus;
	private Level level;
	internal TimeManager timeManager;
	internal CheckParking checkParking;
	internal InGameCameraManager inGameCameraManager;
	internal ArrowManager arrowManager;
	private GameObject parkingAnimation;
	/// <summary>
	/// InitializareInterfata finds at most one of these two bars: damageBar on normal levels, which
	/// delivers stars through onApplyStars, and damageBarConvoi on convoy levels, which supplies
	/// the crash count.
	/// </summary>
	private DamageBar damageBar;
	private DamageBarConvoi damageBarConvoi;
	private ITweenAnimation tween;
	
	internal bool truckHasTrailer;

	/// <summary>
	/// When false, AddTruck instantiates nothing, so playerGo must already reference a truck
	/// because later steps add components to it and read from it.
	/// </summary>
	public bool isInstantiated = true;

	public GameObject playerGo;
	internal GameObject trailerPlayer;
	internal GameObject getParking;
	private GameObject getHouse;
	private GameObject houseStates;
	private int nrOfHouses;
	private GameObject botsExist;
	private Transform carPosition;
	private UnityEngine.Object carScripts;
	/// <summary>
	/// timeLevel is the starting time on checkpoint and last-hour levels; CheckTime refreshes
	/// actualTime from the timer every physics step.
	/// </summary>
	internal float timeLevel;
	internal float actualTime;
	/// <summary>
	/// Selects the prefab path "Cars/Truck_" plus this number, decides membership in
	/// trucksWithTrailer, and picks the stored camera properties.
	/// </summary>
	internal int currentCar;
	private int currentUpgrade;
	/// <summary>
	/// Holds the last value sent by carManager.onApplyDamage. CalculateCoins scales coins by it on
	/// checkpoint, last-hour and convoy levels, and UpdateCurrentLevel compares it with the total
	/// car damage.
	/// </summary>
	internal float showDamage;
	/// <summary>
	/// Holds the damage-bar score on normal levels, which drives both the star thresholds and the
	/// coin formula.
	/// </summary>
	private float scaleBar;
	internal int numberOfStars;
	/// <summary>
	/// Coins earned in this run, computed by CalculateCoins before they are compared with the best
	/// amount already recorded for the level.
	/// </summary>
	private int intermediaryCoins;
	private int totalStars;
	private int nrOfLevelsWith3Stars;
	private int levelsWithFullDamage;
	private int currentWorld;
	internal TruckProperties truckProperties;

	/// <summary>
	/// startGame gates car input and the timer checks. StartGame sets it to true, and LevelComplete
	/// and GameOver clear it, so each outcome is reached only once.
	/// </summary>
	internal bool startGame;
	internal bool levelComplete;
	internal bool levelFailed;
	/// <summary>
	/// True from LevelComplete until LevelCompleteAfterAnimation. While it is set, FixedUpdate
	/// rotates the camera and tweens the watch point on levels that are neither checkpoint nor
	/// last-hour levels.
	/// </summary>
	private bool moveCamera;
	public bool existHouse;
	private bool showTutorial;
	private bool showStory = true;
	internal bool stopMovingPlayer;
	
	/// <summary>
	/// currentLevel is the progress index loaded from the game status, advanced by
	/// UpdateCurrentLevel and saved afterwards; selectedLevel is the level being played.
	/// </summary>
	internal int currentLevel;
	internal int totalCoins;
	internal int levelCoins;
	internal int selectedLevel;
	private int levelsHouse;
	/// <summary>
	/// Coins already recorded for this level. A value of zero also decides whether the begin-level
	/// analytics event is sent.
	/// </summary>
	private int coinsAchievedPerLevel;
	/// <summary>
	/// Parking count used for star thresholds on checkpoint levels. With 4 parkings, 2 done gives 1
	/// star and 3 done gives 2 stars.
	/// </summary>
	internal int nrOfTotalParkingCP = 4;
	internal int coinsToShowOnLevelComplete;
	private bool levelIsDone;
	
	/// <summary>
	/// Car numbers that spawn with a separate trailer prefab; Contains here is the LINQ extension
	/// on arrays.
	/// </summary>
	private int[] trucksWithTrailer = new int[] { 5, 6, 10 };
	/// <summary>
	/// Running blend of frame rate updated in Update and reported as a bucket when the level
	/// completes.
	/// </summary>
	private float averageFPS = 0;
	internal bool parkingAnimationState;
	internal int doneParkings;
	/// <summary>
	/// Lists of level numbers read from the game status. GetValues tests selectedLevel against each
	/// list to set the isXxx type flags.
	/// </summary>
	private int[] specialLevels;
	private int[] beforeSpecialLevels;
	private int[] checkPointsLevels;
	private int[] convoiLevels;
	private int[] lastHourDistribution;
	internal bool isSpecialLevel;
	internal bool isConvoiLevel;
	internal bool isCheckPointsLevel;
	internal bool isLastHourDistribution;
	private float nrOfCrashes;
	private bool isSteeringWheel;
	/// <summary>
	/// Counts how many type lists contain selectedLevel. When it exceeds one, an error is logged,
	/// and each later if/else chain takes the first flag in its own order.
	/// </summary>
	private int levelTypeCount;

	void Start () {
		// The restart counter increases before the coroutine starts. Initialization runs as a
		// coroutine so that it can wait frames for services that are not ready yet.
		AssetsLoaderManager.currentRestarts ++;
		StartCoroutine (InitializeLevelManager ());
	}
	
	IEnumerator InitializeLevelManager(){
		// Time.timeScale is global and PauseGame sets it to 0, so it is reset here in case a
		// paused scene was left.
		Time.timeScale = 1;
		averageFPS = 0;
		levelTypeCount=0;
		levelComplete = false;
		levelFailed = false;
		
		// Each service is polled once per frame until the game manager returns it, so
		// initialization waits instead of failing on a null reference.
		loader = Singleton<GameManager>.Instance.GetAssetLoader();
		while (loader == null) {
			loader = Singleton<GameManager>.Instance.GetAssetLoader();
			yield return null;
		}
		gameStatus = Singleton<GameManager>.Instance.GetGameStatus();
		while (gameStatus == null) {
			gameStatus = Singleton<GameManager>.Instance.GetGameStatus();
			yield return null;
		}
		
		timeManager = gameObject.AddComponent<TimeManager>();
		while (timeManager == null) {
			timeManager = gameObject.AddComponent<TimeManager>();
			yield return null;
		}
		tween = Singleton<GameManager>.Instance.GetTweenAnimationManager ();
		while (tween == null) {
			tween = Singleton<GameManager>.Instance.GetTweenAnimationManager();
			yield return null;
		}

		//Incepe cu Getvalues pentru ca acolo se fac initalizarile pentru level special sau normal sau above car/crane
		GetValues ();

		Singleton<GameManager>.Instance.GetSoundManager().AddLoopSound (SoundNames.InGame_Music, true,true);
		// AddTruck depends on currentCar and currentUpgrade from GetValues, and the three
		// components below can only be attached once playerGo exists.
		AddTruck ();
		carManager = playerGo.AddComponent<CarManager> ();
		carController = playerGo.GetComponent<Car> ();
		playerInputController = playerGo.AddComponent<PlayerInputController> ();
		CheckHouseStatus ();
		// A scene without a "Parkings" object gets no CheckParking, so checkParking stays null and
		// completion can then only come through CheckTime.
		getParking = GameObject.Find ("Parkings");
		if(getParking != null){
			checkParking = gameObject.AddComponent<CheckParking>();
			checkParking.onLevelComplete += LevelComplete;
		}
		
		// Sends the begin-level event only while no coins are recorded for the level. Numbers
		// below 10 are zero-padded, so level 7 becomes "Level07".
		if(coinsAchievedPerLevel==0){
			if(selectedLevel<10)
				GameAnalyticsSDK.GameAnalytics.NewDesignEvent("BeginLevel: Level0"+selectedLevel);
			else GameAnalyticsSDK.GameAnalytics.NewDesignEvent("BeginLevel: Level"+selectedLevel);
		}
		
		// Order matters: the damage and failure handlers are attached before play, and the HUD
		// must exist before the popups because they use inGameInterface and are parented to
		// inGameInterfaceGo.
		OnEnableInterface ();
		InitCamera ();
		CheckCar ();
		InitializareInterfata ();
		ShowTutorialPopUp ();
	}
	
	/// <summary>
	/// Spawns the guiding arrow from Resources and routes its visibility changes to GoOnParking.
	/// Convoy levels get no arrow, so arrowManager stays null there.
	/// </summary>
	public void ParkingsEnabled(){
		
		if(!isConvoiLevel){
			arrowManager = (Instantiate(Resources.Load("Arrow")) as GameObject).AddComponent<ArrowManager>();
			arrowManager.onStatusArrow += GoOnParking;
		}
	}
	
	private void OnEnableInterface(){
		
		carManager.onLevelFailed += GameOver;
		carManager.onApplyDamage += CalculateDamage;
	}
	
	/// <summary>
	/// The first call caches the arrow marker under the current parking spot, and the marker is not
	/// re-fetched while parkingAnimationState stays true. When arrowHidden is false, parking
	/// detection is disabled and the marker is shown; when it is true, detection resumes and the
	/// marker is hidden.
	/// </summary>
	private void GoOnParking(bool arrowHidden){
		
		if(!parkingAnimationState){
			parkingAnimation = checkParking.parkingPosition [checkParking.currentNrParking].transform.FindChild("Marcaj_Parcare_Sageata").gameObject;
			parkingAnimationState = true;
		}
		
		if(arrowHidden == false){
			checkParking.enabled =false;
			if(parkingAnimation != null){
				parkingAnimation.SetActive(true);
			}
		} else {
			checkParking.enabled =true;
			if(parkingAnimation != null){
				parkingAnimation.SetActive(false);
			}
		}
	}
	
	private void AddTruck () {
		carPosition = GameObject.Find ("CarPosition").transform;
		if (isInstantiated) {
			if (trucksWithTrailer.Contains (currentCar)) {
				playerGo = Instantiate (Resources.Load ("Cars/Truck_" + currentCar)) as GameObject;
				// Unity names instances like "Truck_5(Clone)", and splitting at '(' keeps
				// "Truck_5".
				playerGo.name = playerGo.name.Split ('(') [0];
				trailerPlayer = Instantiate (Resources.Load ("Cars/Truck_" + currentCar + "_Trailer")) as GameObject;
				trailerPlayer.name = trailerPlayer.name.Split ('(') [0];
				// Both bodies stay kinematic while the hinge joint is connected and the bodies are
				// repositioned, so physics does not move them. RemoveKinematic releases them 0.1
				// seconds later.
				playerGo.rigidbody.isKinematic = true;
				trailerPlayer.rigidbody.isKinematic = true;
				playerGo.hingeJoint.connectedBody = trailerPlayer.rigidbody;
				Invoke ("RemoveKinematic", 0.1f);
				truckHasTrailer = true;

				if (playerGo != null && trailerPlayer != null) {
					SetTruckPosition ();
					// The trailer starts at the truck's position with the spawn rotation, and the
					// hinge joint then holds the two bodies together.
					trailerPlayer.transform.position = playerGo.transform.position;
					trailerPlayer.transform.rotation = carPosition.rotation;
				}

                Debug.Log("NU E BUNE AICI, mai tre sa pun un lightsOnCAr si in else");
				//if Statement needed only because of the camera player, that is placed on player instead of trailer
				if(currentCar != 10){
					trailerPlayer.AddComponent<LightsOnCar>();
					trailerPlayer.GetComponent<UpgradesPrefabManager>().UpdateUpgradesOnCar(currentUpgrade);
				}
				else{
					playerGo.GetComponent<UpgradesPrefabManager>().UpdateUpgradesOnCar(currentUpgrade);
				}
			} else {
				playerGo = Instantiate (Resources.Load ("Cars/Truck_" + currentCar)) as GameObject;
				playerGo.name = playerGo.name.Split ('(') [0];
				SetTruckPosition ();
				truckHasTrailer = false;
				
				playerGo.GetComponent<UpgradesPrefabManager>().UpdateUpgradesOnCar(currentUpgrade);
			}
		}
		
		// if the truck isnt crane, we need lights
		if(currentCar != 6){
			// Runs whether or not the truck was instantiated here, so with isInstantiated false
			// the existing playerGo still receives lights unless it is car 6.
			playerGo.AddComponent<LightsOnCar>();
		}
		
		
		if (playerGo == null) {
			Debug.LogError ("You don`t have a truck. Check again your scene");
			// Debug.Break pauses the player in the editor so the scene can be inspected.
			Debug.Break ();
		}
		// TruckProperties supplies the engine properties to CheckCar and the camera properties to
		// InitCamera, so every truck prefab needs this component.
		truckProperties = playerGo.GetComponent<TruckProperties>();
	}
	
	private void SetTruckPosition () {
		playerGo.transform.position = carPosition.position;
		playerGo.transform.rotation = carPosition.rotation;
	}
	
	/// <summary>
	/// Called by name through Invoke, so renaming this method would silently stop the bodies from
	/// being released.
	/// </summary>
	private void RemoveKinematic () {
		playerGo.rigidbody.isKinematic = false;
		trailerPlayer.rigidbody.isKinematic = false;
	}
	
	/// <summary>
	/// Activates only the stage child whose zero-based index equals levelsHouse and deactivates the
	/// rest. Stage names are one-based, so levelsHouse 2 leaves only "zone_1_main_house_stage_3"
	/// active.
	/// </summary>
	private void CheckHouseStatus () {
		if (existHouse) {
			getHouse = GameObject.Find ("zone_1_main_house").gameObject;
			for (int i = 0; i < getHouse.transform.childCount; i++) {
				houseStates = GameObject.Find ("zone_1_main_house_stage_" + (i + 1)).gameObject;
				if (i == levelsHouse) {
					houseStates.SetActive (true);
				} else {
					houseStates.SetActive (false);
				}
			}
		}
	}
	
	private void CheckCar () {
		// Needs both carController and truckProperties, so it must run after AddTruck and after
		// the Car component is fetched.
		carController.InitializeCar (truckProperties.engineProperties);
	}
	
	private void GetValues () {

		level = gameStatus.GetLevelProperties ();
		timeLevel = level.time;
		levelCoins = level.coins;
		totalCoins = gameStatus.GetTotalCoins ();
		currentLevel = gameStatus.GetCurrentLevel ();
		selectedLevel = gameStatus.GetSelectedLevel ();
		currentCar = gameStatus.GetCurrentLevelCar ();
		currentUpgrade = gameStatus.GetCurrentLevelUpgrade();
		specialLevels = gameStatus.GetSpecialLevelsLevelSelect();
		beforeSpecialLevels = gameStatus.GetBeforeSpecialLevels();
		levelsHouse = gameStatus.GetlevelsHouse (selectedLevel);
		coinsAchievedPerLevel = gameStatus.GetCoinsAchievedPerLevel ();
		totalStars = gameStatus.GetTotalStars();
		// The tutorial state is only consulted off PC; on PC the tutorial popup is never shown.
		if(gameStatus.isPc==false){
			showTutorial = gameStatus.GetTutorialScreenState ();
		}else{
			showTutorial=false;
		}
		nrOfLevelsWith3Stars = gameStatus.GetTotalLevelsWith3Stars();
		levelsWithFullDamage = gameStatus.GetLevelsWithFullDamage();
		currentWorld = gameStatus.GetCurrentWorld();
		checkPointsLevels = gameStatus.GetCheckPointsLevels();
		lastHourDistribution = gameStatus.GetLastHourDistribution();
		convoiLevels = gameStatus.GetConvoiLevels();
		levelIsDone = gameStatus.GetDoneLevelStatus();

		if(checkPointsLevels.Contains(selectedLevel)){
			isCheckPointsLevel = true;
			levelTypeCount ++;
		}
		
		if(lastHourDistribution.Contains(selectedLevel)){
			isLastHourDistribution = true;
			levelTypeCount ++;
		}
		
		if(convoiLevels.Contains(selectedLevel)){
			isConvoiLevel = true;
			levelTypeCount ++;
		}
		
		if(specialLevels.Contains (selectedLevel)){
			isSpecialLevel = true;
			levelTypeCount++;
		}
		if(levelTypeCount>1){
			Debug.LogError("You have the same number of level in two different types of level");
		}
	}

	private void CalculateDamage (float damage) {
		// Stores only the latest damage value, which CalculateCoins and UpdateCurrentLevel read at
		// completion.
		showDamage = damage;
	}

	private void InitCamera () {
		// The camera follows and raycasts from the truck. The "WatchPoint" object is later tweened
		// toward the truck during the completion animation in FixedUpdate.
		inGameCameraManager = CameraManager.GetSceneCamera ().gameObject.AddComponent<InGameCameraManager>();
		inGameCameraManager.target = playerGo.transform;
		inGameCameraManager.watchPointForward = GameObject.Find("WatchPoint").transform;
		inGameCameraManager.rayCastOrigin = playerGo.transform;
		inGameCameraManager.InitializeInGameCameraManager(truckProperties.cameraProperties, gameStatus.GetCameraProperties(currentCar));
	}
	
	// Popup with the tutorial gif
	private void ShowTutorialPopUp () {
		// The tutorial flag is cleared in the game status before the popup opens, so the tutorial
		// shows once. The chain runs tutorial, then ShowPopUp, then story, then StartGame, with
		// each step triggered by the previous popup closing.
		if (showTutorial) {
			gameStatus.SetTutorialScreenState (false);
			ShowTutorial();
			loader.onPopupWasClosed += TutorialPopupClosed;
		} else {
			ShowPopUp();
		}
	}

	// Popup with the story
	private void ShowPopUp () {
		// showStory starts as true and is not changed in this class, so the story popup always
		// comes before StartGame.
		if (showStory) {
			ShowStory();
			loader.onPopupWasClosed += StoryPopupClosed;
		} else {
			StartGame();
		}
	}
	
	private void ShowStory(){
		// Buttons are disabled while the popup is open, and the popup is parented under the HUD
		// object.
		inGameInterface.DisableButtons();
		loader.LoadPopup(PopupNames.Story_PopupLevel.ToString(), inGameInterfaceGo);
	}
	
	private void StoryPopupClosed (GameObject parent) {
		// The handler detaches itself before StartGame, so closing any later popup does not start
		// the game a second time.
		loader.onPopupWasClosed -= StoryPopupClosed;
		StartGame();
	}
	
	private void TutorialPopupClosed (GameObject parent) {
		// The handler detaches itself first, because ShowPopUp may attach the story handler to the
		// same event.
		loader.onPopupWasClosed -= TutorialPopupClosed;
		ShowPopUp();
	}

	private void ShowTutorial () {
		inGameInterface.DisableButtons();
		loader.LoadPopup(PopupNames.Tutorial_Popup.ToString(), inGameInterfaceGo);
	}

	/// <summary>
	/// Chooses the HUD prefab by the type flags in priority order: checkpoint, last-hour, special,
	/// convoy, then normal. Every prefab must carry an InGameInterfaceController. The instance is
	/// renamed "InGameInterface" so lookups by name work whichever prefab was chosen.
	/// </summary>
	public void InitializareInterfata(){
		
		if(isCheckPointsLevel){
			inGameInterfaceGo = Instantiate(Resources.Load("Interfaces/InGameInterfaceCheckPoints")) as GameObject;
			inGameInterfaceCheckPoint = inGameInterfaceGo.GetComponent <InGameInterfaceCheckPoint>();
		} else if (isLastHourDistribution){
			inGameInterfaceGo = Instantiate(Resources.Load("Interfaces/InGameInterfaceLastHourDistribution")) as GameObject;
		} else if(isSpecialLevel){
			inGameInterfaceGo = Instantiate(Resources.Load("Interfaces/InGameInterfaceSpecialLevels")) as GameObject;
			
		}else if(isConvoiLevel){
			inGameInterfaceGo = Instantiate(Resources.Load("Interfaces/InGameInterfaceConvoi")) as GameObject;
			if (inGameInterfaceGo != null) {
				// "HUD_StarBarBar" is looked up scene-wide by name, so it resolves to the first
				// object with that name.
				damageBarConvoi = GameObject.Find ("HUD_StarBarBar").GetComponent<DamageBarConvoi> (); // The GameObject must have a different name
			}
		} else {
			inGameInterfaceGo = Instantiate(Resources.Load("Interfaces/InGameInterface")) as GameObject;
			if (inGameInterfaceGo != null) {
				damageBar = GameObject.Find ("HUD_StarBarBar").GetComponent<DamageBar> (); // The GameObject must have a different name
			}
		}
		inGameInterface = inGameInterfaceGo.GetComponent <InGameInterfaceController>();
		inGameInterfaceGo.name = "InGameInterface";
	}
	
	/// <summary>
	/// The score means different things by level type: parkings done on checkpoint and last-hour
	/// levels, crash count on convoy levels, and bar fill on normal levels. Examples: last-hour
	/// with 5 parkings, 5 done gives 3 stars and 4 done gives 2; convoy with 1 crash gives 2;
	/// normal with bar 0.6 gives 3 and 0.4 gives 2.
	/// </summary>
	private void CalculateStars (float score) {
		if(isCheckPointsLevel) {
			doneParkings = (int) score;
			
			if(doneParkings == nrOfTotalParkingCP - 2){
				numberOfStars = 1;
			}else if(doneParkings == nrOfTotalParkingCP - 1){
				numberOfStars = 2;
			}else{
				numberOfStars = 3;
			}
		} else if (isLastHourDistribution){
			doneParkings = (int) score;
			
			if(doneParkings == checkParking.nrOfParkings){
				numberOfStars = 3;
			}else if(doneParkings == checkParking.nrOfParkings - 1){
				numberOfStars = 2;
			}else{
				numberOfStars = 1;
			}
		} else if(isConvoiLevel){
			
			int nrOfCrashes = (int) score;
			Debug.Log("nrOfCrashes" +nrOfCrashes);
			if(nrOfCrashes == 0){
				numberOfStars = 3;
			}else if(nrOfCrashes == 1){
				numberOfStars = 2;
			}else{
				numberOfStars = 1;
			}
		} else {
			scaleBar = score;
			if (scaleBar >= 0.55) {
				numberOfStars = 3;
			}
			if (scaleBar < 0.55 && scaleBar > 0.3) {
				numberOfStars = 2;
			}
			if (scaleBar < 0.3) {
				numberOfStars = 1;
			}
		}
		// Stores the level's stars, then re-reads the total so the world-unlock checks that follow
		// see the updated count.
		gameStatus.SetStarsAchievedPerLevel (numberOfStars);
		totalStars = gameStatus.GetTotalStars();

		// On normal levels this method runs as the damage bar's onApplyStars handler and detaches
		// here, so one completion produces one star calculation.
		if(!isCheckPointsLevel && !isLastHourDistribution && !isConvoiLevel){
			damageBar.onApplyStars -= CalculateStars;
		}
	}

	/// <summary>
	/// PauseGame and ResumeGame freeze and unfreeze the whole game through timeScale as well as the
	/// timer. PauseTime and ResumeTime touch only the timer, so physics keeps running.
	/// </summary>
	public void PauseGame () {
		Time.timeScale = 0f;
		timeManager.PauseTimer ();
	}

	/// <summary>
	/// Every level type except special levels costs one fuel unit, saved immediately. Checkpoint
	/// and last-hour levels start the timer at timeLevel, and CheckTime ends them once it drops
	/// below zero. Normal levels start it at 0 in the other counter mode, and special levels start
	/// no timer.
	/// </summary>
	public void StartGame () {
		TriggerStartGameStatusEvent ();
		if(isCheckPointsLevel||isLastHourDistribution){
			startGame = true;
			gameStatus.SetFuel(gameStatus.GetFuel() - 1);
			gameStatus.SaveGameStatus();
			timeManager.SetPositiveOrNegativeCounter(false);
			timeManager.StartTimer (timeLevel);
		}else if(isSpecialLevel){
			startGame = true;
		}else{
			startGame = true;
			gameStatus.SetFuel(gameStatus.GetFuel() - 1);
			gameStatus.SaveGameStatus();
			timeManager.SetPositiveOrNegativeCounter(true);
			timeManager.StartTimer (0);
		}
		
		isSteeringWheel = gameStatus.GetCurrentControl();
		
		if(isSteeringWheel){
			// With steering-wheel control, both control components are created here and handed to
			// the car; the properties below stay null otherwise.
			steeringWheelController = gameObject.AddComponent<SteeringWheelController>();
			sliderController = gameObject.AddComponent<SliderController>();
			carController.SetControll(steeringWheelController, sliderController);
		}
		
		if(checkParking != null){
			// Parking progress is only observed once play starts.
			checkParking.onParkingComplete += ParkingComplete;
		}
	}

	public SteeringWheelController steeringWheelController { get; set; }

	public SliderController sliderController { get; set; }

	/// <summary>
	/// Unfreezes the truck. On checkpoint levels with parkings still left, the extra-time label is
	/// tweened to the timer holder over one second, and iTween then calls UpdateTimeCheckLevel on
	/// this object; otherwise the timer resumes at once.
	/// </summary>
	private void ParkingComplete (int currentParking) {
		playerGo.rigidbody.isKinematic = false;
		doneParkings = currentParking;

		if(isCheckPointsLevel && doneParkings < nrOfTotalParkingCP){
			inGameInterfaceCheckPoint.GetExtraTime().SetActive(true);
			tween.MakeTween(MoveTween.MoveTo, inGameInterfaceCheckPoint.GetExtraTime(),
				inGameInterfaceCheckPoint.GetTimeHolder().position.x,
				inGameInterfaceCheckPoint.GetTimeHolder().position.y,
				inGameInterfaceCheckPoint.GetTimeHolder().position.z, 1f, iTween.EaseType.linear, false,
				"UpdateTimeCheckLevel", gameObject);
		}else{
			ResumeTime();
		}
	}

	private void UpdateTimeCheckLevel () {
		// Applies the time change, hides the label and returns it to its start position so the
		// next checkpoint can tween it again, then resumes the timer.
		timeManager.UpdateTime (-30);
		inGameInterfaceCheckPoint.GetExtraTime().SetActive(false);
		inGameInterfaceCheckPoint.GetExtraTime().transform.position = inGameInterfaceCheckPoint.GetExtraTimePosition();
		ResumeTime();
	}

	public void ResumeGame () {
		Time.timeScale = 1f;
		timeManager.ResumeTimer();
	}

	public void ResumeTime () {
		timeManager.ResumeTimer();
	}

	public void PauseTime () {
		timeManager.PauseTimer();
	}

	public TimeManager GetTimeManager () {
		return timeManager;
	}

	/// <summary>
	/// Freezes the truck and HUD. Stars come from the damage bar's callback on normal levels, the
	/// crash count on convoy levels, and doneParkings on checkpoint and last-hour levels; special
	/// levels compute none. The handler detaches from checkParking so completion cannot fire twice.
	/// </summary>
	public void LevelComplete (int currentParking) {
		timeManager.PauseTimer();
		inGameInterface.DisableButtons();
		startGame = false;
		doneParkings = currentParking;
		levelComplete = true;
		playerGo.rigidbody.isKinematic = true;
		moveCamera = true;

		if (GameObject.Find ("SettingsCamera_Popup")) {
			Destroy (GameObject.Find ("SettingsCamera_Popup"));
			
		}

		if(arrowManager!= null) {
			Destroy(arrowManager.gameObject);
		}
		
		if(!isCheckPointsLevel && !isLastHourDistribution && !isConvoiLevel && !isSpecialLevel){
			damageBar.onApplyStars += CalculateStars;
		}else {
			if(!isSpecialLevel){
				if(isConvoiLevel){
					CalculateStars(damageBarConvoi.nrOfCrashes);
				}else{
					CalculateStars (doneParkings);
				}
			}
		}
			

		if (checkParking != null) {
			checkParking.onLevelComplete -= LevelComplete;
		}
		
		// On checkpoint and last-hour levels the results follow at once; on other levels they wait
		// for the camera's completion animation.
		if(!isCheckPointsLevel && !isLastHourDistribution){
			Debug.Log("Intru in primul if");
			inGameCameraManager.onAnimationComplete += LevelCompleteAfterAnimation;
		}else{
			Debug.Log("Intru in al doilea if");
			LevelCompleteAfterAnimation();
		}

		inGameInterface.DisableInterface ();
		// Adds back one fuel unit; StartGame takes one on every level type except special levels.
		gameStatus.SetFuel(gameStatus.GetFuel() + 1);
		Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.LevelCompleted,false);
		
		
		if(selectedLevel<10)
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("FinishLevel:Level0"+selectedLevel);
		else GameAnalyticsSDK.GameAnalytics.NewDesignEvent("FinishLevel:Level"+selectedLevel);
		
	
		// The running average is bucketed for analytics, so a value of 25 sends "FPS:20-30".
		if(averageFPS<10) {
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent("FPS:0-10");
		}
		else if(averageFPS>=10 && averageFPS<20){
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent("FPS:10-20");
		}
		else if(averageFPS>=20 && averageFPS<30){
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent("FPS:20-30");
		}
		else {
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent("FPS:30+");
		}
	}
 
	/// <summary>
	/// On a first completion, all earned coins are credited, the level is marked done and the win
	/// streak grows. On a replay, non-special levels credit only the improvement: earning 80 after
	/// a recorded 50 adds 30, shows 30 and stores 80. Special levels always credit the full amount.
	/// </summary>
	private void LevelCompleteAfterAnimation(){
		if(!isCheckPointsLevel && !isLastHourDistribution){
			inGameCameraManager.onAnimationComplete -= LevelCompleteAfterAnimation;
		}
		moveCamera = false;
		CalculateCoins();
		if (!gameStatus.GetDoneLevelStatus ()) {
			totalCoins += intermediaryCoins;
			coinsAchievedPerLevel = intermediaryCoins;
			coinsToShowOnLevelComplete = intermediaryCoins;
			
			Debug.Log(" SA DEBIFEZ GAMECOMPLETED");
			// Completing the final level as a first completion opens the game-completed popup
			// instead of the level-completed popup.
			if (selectedLevel == gameStatus.nrOfTotalleveles) {
				GameComplete();			
			} else if(isSpecialLevel){
				loader.LoadPopup(PopupNames.LevelCompletedSpecial_Popup.ToString (), null);
			} else {
				loader.LoadPopup(PopupNames.LevelCompleted_Popup.ToString (), null);
			}
			UnlockNextWorld ();
			gameStatus.SetDoneCurrentLevelStatus (true);
			gameStatus.SetTotalConsecutiveWinLevels(gameStatus.GetTotalConsecutiveWinLevels()+1);
		} else {
			UnlockNextWorldFromAnotherLevel();
			if(isSpecialLevel){
				totalCoins += intermediaryCoins;
				coinsAchievedPerLevel = intermediaryCoins;
				coinsToShowOnLevelComplete = intermediaryCoins;
				loader.LoadPopup(PopupNames.LevelCompletedSpecial_Popup.ToString (), null);
			}else{
				if (intermediaryCoins > coinsAchievedPerLevel) {
					totalCoins += intermediaryCoins - coinsAchievedPerLevel;
					coinsToShowOnLevelComplete = intermediaryCoins - coinsAchievedPerLevel;
					coinsAchievedPerLevel += intermediaryCoins - coinsAchievedPerLevel;
				}
				loader.LoadPopup(PopupNames.LevelCompleted_Popup.ToString (), null);
			}
		}
		SetChangesOnLevelDone();
	}
	
	/// <summary>
	/// Calculate the number of coins that the player need to win according to his score
	/// </summary>
	private void CalculateCoins () {
		if(isCheckPointsLevel || isLastHourDistribution || isConvoiLevel){
			float coinsPerParking = levelCoins / 3 * numberOfStars;
			intermediaryCoins = (int) (showDamage * coinsPerParking / carManager.totalDamage);
		} else if(isSpecialLevel){
			intermediaryCoins = gameStatus.GetCoinsSpecialLevel (selectedLevel);
		}else if (scaleBar > 0.55f) {
			intermediaryCoins = levelCoins;
		} else {
			intermediaryCoins = (int) (levelCoins * scaleBar) * 2;
		}
		
		if (!isSpecialLevel && intermediaryCoins < levelCoins / 5) {
			intermediaryCoins = levelCoins / 5;
		}
	}

	/// <summary>
	/// Used on replays. currentLevel divided by levels per world gives the world index. With 20
	/// levels per world and currentLevel 19, world 0 advances only if level index 19 is done and
	/// the star total reaches the world 2 threshold.
	/// </summary>
	private void UnlockNextWorldFromAnotherLevel () {
		/**
		 * First world start
		 */
		if (currentLevel / gameStatus.totalLevelsPerWorld == 0) {
			if (gameStatus.GetDoneLevelStatus(gameStatus.totalLevelsPerWorld - 1)) {
				if (totalStars >= gameStatus.totalStarsToUnlockWorld2) {
					UpdateCurrentLevel();
				}
			}
		/**
		 * Second world start
		 */
		} else if (currentLevel / gameStatus.totalLevelsPerWorld == 1) {
			if (gameStatus.GetDoneLevelStatus(2 * gameStatus.totalLevelsPerWorld - 1)) {
				if (totalStars >= gameStatus.totalStarsToUnlockWorld3) {
					UpdateCurrentLevel();
				}
			}
		}
	}
	
	/// <summary>
	/// Used on first completions. At the last level of the first or second world, progress advances
	/// only when the star threshold is met; any other level below the total advances directly.
	/// </summary>
	private void UnlockNextWorld () {
		/**
		 * First world start
		 */
		if (currentLevel == gameStatus.totalLevelsPerWorld - 1) {
			if (totalStars >= gameStatus.totalStarsToUnlockWorld2) {
				UpdateCurrentLevel();
			}
		/**
		 * Second world start
		 */
		} else if (currentLevel == 2 * gameStatus.totalLevelsPerWorld - 1) {
			if (totalStars >= gameStatus.totalStarsToUnlockWorld3) {
				UpdateCurrentLevel();
			}
		/**
		 * Third world start
		 */
		} else if (currentLevel < gameStatus.nrOfTotalleveles) {
			UpdateCurrentLevel();
		}
	}

	/// <summary>
	/// A special level advances progress only if the level before it is done and the level after it
	/// is still locked. Otherwise progress moves one step and skips a special level that is already
	/// done, so 7 becomes 9 when 8 is a done special level. The resulting level is then unlocked.
	/// </summary>
	private void UpdateCurrentLevel () {
		Debug.Log("GetISALLOCKED"+gameStatus.GetIsAllLocked());
		// before repair the issue where you unlock all the levels and have special level on screen you will get
		// a special level from the beginning
		if(gameStatus.GetIsAllLocked() &&  !gameStatus.GetSpecialLevelsUnlockedFromInapps().Contains(selectedLevel+1) && beforeSpecialLevels.Contains(selectedLevel) && gameStatus.GetLockedLevelSpecialStatus().Contains(false)){
			Debug.Log("am un level special activ, pe care tre sa il fac false");
			gameStatus.SetLockedLevelSpecialStatus(true);
		}
		if(isSpecialLevel){
			Debug.Log("GetDoneLevelStatus(selectedLevel - 1)" + gameStatus.GetDoneLevelStatus(selectedLevel - 1));
			Debug.Log("gameStatus.GetLockedLevelStatus(selectedLevel+1)" + !gameStatus.GetLockedLevelStatus(selectedLevel+1));
			if(gameStatus.GetDoneLevelStatus(selectedLevel - 1) && gameStatus.GetLockedLevelStatus(selectedLevel+1)) {
				currentLevel++;
			}
		}else{
			currentLevel++;
			Debug.Log("currentLevelModificat "+ currentLevel);
			Debug.Log("GetDoneSpecialLevels" + gameStatus.GetDoneSpecialLevels().Contains(currentLevel));
			if(gameStatus.GetDoneSpecialLevels().Contains(currentLevel)){
				currentLevel++;
				Debug.Log("CurrentLevel2 "+ currentLevel);
			}
		}
		
		
		gameStatus.SetLockedLevelStatus(false, currentLevel); 
		
		// The full-damage counter only grows when the stored damage equals the game status's total
		// car damage exactly.
		if (showDamage == gameStatus.GetTotalCarDamage()) {
			levelsWithFullDamage ++;
			gameStatus.SetLevelsWithFullDamage();
		}
	}

	private void SetChangesOnLevelDone () {
		// Caps the stored coins at the level's maximum, then writes coins, progress and total, and
		// saves once.
		if (coinsAchievedPerLevel > gameStatus.GetCoinsLevel()) {
			coinsAchievedPerLevel = gameStatus.GetCoinsLevel();
		}
		gameStatus.SetCoinsAchievedPerLevel(coinsAchievedPerLevel);
		gameStatus.SetCurrentLevel (currentLevel);
		gameStatus.SetTotalCoins (totalCoins);
		gameStatus.SaveGameStatus ();
	}
	public void GameComplete () {
		// The arrow is removed so it does not stay over the completion popup.
		if(arrowManager!= null) {
			Destroy(arrowManager.gameObject);
		}
		Debug.Log("Game Complete");
		loader.LoadPopup(PopupNames.GameCompleted_Popup.ToString (), null);
	}
	public void GameOver () {
		levelFailed = true;
		inGameInterface.DisableButtons();
		// A failure resets the consecutive-win streak. On special levels, the popup depends on
		// whether the level was already done.
		gameStatus.SetTotalConsecutiveWinLevels(0);
		if(arrowManager!= null) {
			Destroy(arrowManager.gameObject);
		}
		Debug.Log("Game Over");
		if(isSpecialLevel){
			Debug.Log("gameStatus.GetDoneLevelStatus()" + gameStatus.GetDoneLevelStatus());
			if(gameStatus.GetDoneLevelStatus(selectedLevel) == false){
				loader.LoadPopup (PopupNames.LevelFailed_Popup.ToString (), null);
			}else{
				loader.LoadPopup (PopupNames.LevelFailedSpecialLevels_Popup.ToString (), null);
			}
		}else{
			loader.LoadPopup (PopupNames.LevelFailed_Popup.ToString (), null);
		}
		timeManager.PauseTimer();
		// Detaches itself and clears startGame, so later damage or timer checks cannot raise the
		// failure again.
		carManager.onLevelFailed -= GameOver;
		startGame = false;
		playerGo.rigidbody.isKinematic = true;
	}

	void Update () {
		// Each frame blends the new reading in at half weight, so recent frames dominate: 30
		// followed by 20 gives 25.
		averageFPS = (averageFPS+HUDFPS.FPS) /2;
	}
	
	void FixedUpdate () {
		if(startGame && carController!=null) {
			// Input reaches the car only after StartGame, and the camera tween below is re-issued
			// every physics step while the completion animation runs.
			carController.Move (playerInputController.GetInput ());
		}
		if (timeManager != null) {
			CheckTime();
		}
		if (moveCamera && !isCheckPointsLevel && !isLastHourDistribution) {
			inGameCameraManager.RotateCamera ();
			tween.MakeTween(MoveTween.MoveTo, inGameCameraManager.watchPointForward.gameObject, playerGo.transform.position.x,
				playerGo.transform.position.y, playerGo.transform.position.z, 4f, iTween.EaseType.linear, false,
				"RotateCamera", gameObject);
		}
	}
		
	private void RotateCamera () {
	}
	
	private void CheckTime () {
		actualTime = timeManager.GetFloatTime ();
		// When the countdown drops below zero during play, a checkpoint level needs at least 2
		// parkings and a last-hour level at least 3 to complete; fewer means failure. Both paths
		// clear startGame, so this check fires once.
		if (startGame && actualTime < 0) {
			if (isCheckPointsLevel) {
				if (doneParkings > 1) {
					LevelComplete (doneParkings);
				} else {
					GameOver ();
				}
			}
			if (isLastHourDistribution) {
				if (doneParkings >= 3) {
					LevelComplete (doneParkings);
				} else {
					GameOver ();
				}
			}
		}
	}

	void OnDestroy () {
		// Runs when the level object is destroyed and only writes log messages, with an extra one
		// when currentLevel is above 1.
		Debug.Log("LEVEL COMPLETE ONDESTROYYYYYYYYYYYYYYYYYYYYYYYYYYYYYYYYYYYYY " + currentLevel);
		if (currentLevel > 1) {
			Debug.Log("show ad");
		}
	}
	
}
