/*
 * Bootstraps the game on an object kept across scenes. Start creates or attaches each service.
 * StartGameManager then checks them, loads saved data, starts sound and billing, and begins the
 * intro. The getters hand these services to the rest of the game. The intro runs as a chain of
 * flags consumed in Update: logo, then ad step, then optional video, then the first interface or
 * the current scene. Logo, video and save callbacks set these flags or the load state and unhook
 * themselves. Purchases are applied to GameStatus once the billing library reports ready.
 */
using System;
using UnityEngine;

public class GameManager : Singleton<GameManager>
{
	//test values. Depending on each project
	public bool amazon;
	/// <summary>
	/// These are inspector switches. Five of them are copied into the use fields in Start, and
	/// muteSound passes zero volumes to the sound manager.
	/// </summary>
	public bool onScreenDebug;
	public bool cloudSave;
	public bool multilanguage;
	public bool ads;
	public bool showLogo;
	public bool showVideo;
	public bool showTitleScreen;
	public 	GUIInterfaceNames interfaceToShow;
	public bool clearData;
	public bool muteSound;
	public bool unlockAll;
	


/// <summary>
/// Most of these are filled in Start, so any getter called before Start has run returns null.
/// </summary>
private SaveManager saveManger;
	private ICloudSave<GeneralProperties> cloudSaveManager;
	private IMultilanguage textManager;
	private AdvertisementManager advertisementManager;
	private ILogo logoManager;
	private IVideo videoManager;
	private ILoader assetsLoader;
	private ITweenAnimation tweenAnimationManager;
	private IInput inputManager;
	private ISound soundManager;
	private FuelBonusManager fuelBonusManager;
	private SpecialLevelsManager specialLevelManager;
	
	private GameStatus gameStatus;
	internal LoadingDirection defaultDirection = LoadingDirection.TopToBottom;
	
	
	private bool useCloudSave = false;
	private bool useMultilanguage = false;
	private bool useAds = false;
	private bool useLogo = false;
	private bool useVideo = false;

	private bool saveLoaded = false;

	private bool languageLoaded = false;
	/// <summary>
	/// These are intro hand-off flags: each is set when a step ends and cleared by Update when it
	/// starts the next step.
	/// </summary>
	private bool adClosed = false;
	private bool logoClosed = false;
	private bool videoClosed = false;
	public static bool IsLoggingIn;

	GameObject logo;
	GameObject publisherLogo;
	public GUIStyle style;

	private string time;

	string list1=null;
	string list2=null;
	string list3=null;
	// Use this for initialization
	void Start()
	{
	
		// This keeps this object, and every component added to it below, alive across scene loads.
		DontDestroyOnLoad(gameObject);

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		if(onScreenDebug)
		{			
			gameObject.AddComponent<DebugMessages>();
		}
		// This must come before StartGameManager, which checks and branches on the use flags.
		SetGameManagerProperties(cloudSave,multilanguage,ads,showLogo,showVideo);
		
		if(cloudSave)
		{
			SetCloudSaveManager(new CloudSaveManager());
		}
		
		if(multilanguage)
		{
			SetTextManager(new TextManager());
			print("setez ce trebe");
		}
		
		if(ads)
		{
			// Only this service is looked up in the scene, by the object name
			// AdvertisementManager. If that object is absent, Find returns null and GetComponent
			// throws.
			SetAdsManager(GameObject.Find("AdvertisementManager").GetComponent<AdvertisementManager>());
		}
		
		if(showLogo)
		{
			SetLogoManger(gameObject.AddComponent<LogoManager>());
		}
		
		if(showVideo)
		{
			SetVideoManager(gameObject.AddComponent<VideoManager>());
		}
		
		SetSaveManager(new SaveManager());
		SetAssetLoader(gameObject.AddComponent<AssetsLoaderManager>());
		SetTweenAnimation(new TweenManager());
		SetInputManager(gameObject.AddComponent<InputManager>());
		// This unconditional call leaves a TextManager in place whatever multilanguage is set to.
		// The SetCurrentLanguage and ReadXML calls below rely on it.
		SetTextManager(new TextManager());
		SetSoundManager(gameObject.AddComponent<SoundManager>());
		SetFuelBonusManager(gameObject.AddComponent<FuelBonusManager>());
		SetLevelSpecialManager(gameObject.AddComponent<SpecialLevelsManager>());

		// GameStatus must exist before StartGameManager, which loads into it and reads its saved
		// volumes.
		SetGameStatus(new GameStatus());
		textManager.SetCurrentLanguage(SuportedLanguages.EN);
		textManager.ReadXML("GameTextXML");
		StartGameManager();

		// This runs after StartGameManager has already loaded the save.
		if(clearData)
		{
			gameStatus.ClearAllSave();
		}

		Debug.Log("isSteeringWheel" + gameStatus.GetCurrentControl());
	}

	void OnEneble(){}
	
	void OnDisable()
	{
		// cloudSaveManager is null when cloud save is off, and videoManager is null without video
		// or after playback. The catch absorbs the exception raised when unhooking through a null
		// field.
		try
		{
			saveManger.onLoadingDone -=LocalLoadingIsDone;
			cloudSaveManager.onCloudLoadingDone -=CloudLoadingIsDone;
			LogoManager.onLogoAnimationComplete -= LogoAnimationIsComplete;
			videoManager.onVideoComplete -= VideoIsComplete;
		}
		catch
		{
			
		}
	}

	public void SetGameManagerProperties(bool _useCloudSave, bool _useMultilanguage, bool _useAds, bool _useLogo, bool _useVideo)
	{
		useCloudSave = _useCloudSave;
		useMultilanguage = _useMultilanguage;
		useAds = _useAds;
		useLogo = _useLogo;
		useVideo = _useVideo;
	}
	
	public void SetSaveManager(SaveManager _saveManager)
	{
		saveManger = _saveManager;
	}

	public SaveManager GetSaveManager()
	{
		return saveManger;
	}

	public void SetAssetLoader(ILoader _assetLoader)
	{
		assetsLoader = _assetLoader;
	}
	
	public ILoader GetAssetLoader()
	{		
		// If no loader was set, this lazily adds an AssetsLoaderManager to this object.
		if(assetsLoader == null)
		{
			SetAssetLoader(gameObject.AddComponent<AssetsLoaderManager>());
		}
		return assetsLoader;
	}
	
	public void SetTweenAnimation(ITweenAnimation _tweenAnimation)
	{
		tweenAnimationManager = _tweenAnimation;
	}
	
	public ITweenAnimation GetTweenAnimationManager()
	{
		return tweenAnimationManager;
	}

	

	
	public void SetCloudSaveManager(ICloudSave<GeneralProperties> _saveManager)
	{
		cloudSaveManager = _saveManager;
	}

	
	public ICloudSave<GeneralProperties> GetCloudSaveManager()
	{
		if(cloudSaveManager == null)
		{
			Debug.Log (this + "cloudSaveManager is null");
		}
		else
		{
			Debug.Log (this + "cloudSaveManager is valid");
		}
		return cloudSaveManager;
	}
	
	public void SetTextManager(IMultilanguage _textManager)
	{
		textManager = _textManager;
	}

	public IMultilanguage GetTextmanager()
	{
		if(textManager == null)
		{
			Debug.Log(this + "textManager is null");
		}
		return textManager;
	}
	
	public void SetAdsManager(AdvertisementManager _adsManager)
	{
		advertisementManager = _adsManager;
	}

	public AdvertisementManager GetAdsManager()
	{
		if(advertisementManager == null)
		{
			Debug.Log(this + "advertisementManager is null");
		}
		else
		{
			Debug.Log(this + "advertisementManager is valid");
		}
		return advertisementManager;
	}
	
	public void SetLogoManger(ILogo _logoManager)
	{
		logoManager = _logoManager;
	}

	public ILogo GetLogoManager()
	{
		return logoManager;
	}
	
	public void SetVideoManager(IVideo _videoManager)
	{
		videoManager = _videoManager;
	}

	public IVideo GetVideoManager()
	{
		return videoManager;
	}
	
	public void SetInputManager(IInput _inputManager)
	{
		inputManager = _inputManager;
	}

	public IInput GetInputManager()
	{
		return inputManager;
	}
	
	public void SetSoundManager(ISound _soundManager)
	{
		soundManager = _soundManager;
	}

	public ISound GetSoundManager()
	{
		return soundManager;
	}

	public void SetFuelBonusManager(FuelBonusManager _fuelBonusManager)
	{
		fuelBonusManager=_fuelBonusManager;
	}
	
	public FuelBonusManager GetFuelBonusManager()
	{
		return fuelBonusManager;
	}
	
	public void SetLevelSpecialManager(SpecialLevelsManager _specialLevelManager)
	{
		specialLevelManager=_specialLevelManager;
	}
	
	public SpecialLevelsManager GetSpecialLevelManager()
	{
		return specialLevelManager;
	}

	public void SetGameStatus(GameStatus _gameStatus)
	{
		gameStatus = _gameStatus;
	}
	
	public GameStatus GetGameStatus()
	{
		return gameStatus;
	}
	
	public void StartGameManager()
	{
		// These checks only log, and execution continues with whatever is null.
		if(saveManger == null)
		{
			Debug.LogError(this + " A valid implementation of ISave has not been set. \nPlease use SetGameManagerProperties to set one");
		}

		if(assetsLoader == null)
		{
			Debug.LogError(this + " A valid implementation of ILoader has not been set. \nPlease use SetGameManagerProperties to set one");
		}	
		
		if(useCloudSave && cloudSaveManager == null)
		{
			Debug.LogError(this + " A valid implementation of IcloudSave has not been set. \nPlease use SetCloudSaveManager(ICloudSave<int> _saveManager) to set one");
		}
		
		if(useMultilanguage && textManager == null)
		{
			Debug.LogError(this + " A valid implementation of IMultilanguage has not been set. \nPlease use SetTextManager(IMultilanguage _textManager) to set one");
		}
		
		if(useLogo && logoManager == null)
		{
			Debug.LogError(this + " A valid implementation of ILogo has not been set. \nPlease use SetLogoManger(ILogo _logoManager) to set one");
		}
		
		if(useVideo && videoManager == null)
		{
			Debug.LogError(this + " A valid implementation of IVideo has not been set. \nPlease use SetVideoManager(IVideo _videoManager) to set one");
		}

		try
		{
			// Objects named GUICamera and PopupCamera must exist. If either lookup throws, the
			// error is logged and guiCamera is not assigned, yet the sound setup below uses
			// guiCamera.gameObject.
			CameraManager.InitiateAllCameras(GameObject.Find("GUICamera").GetComponent<Camera>(),GameObject.Find("PopupCamera").GetComponent<Camera>());
		}
		catch
		{
			Debug.LogError("There is a problem with cameras");
		}
		// The sound setup below reads volumes from gameStatus.savedProperties, so loading is
		// started first.
		if(useCloudSave)
		{
			LoadCloudData();
		}
		else
		{
			LoadLocalData();
		}

		if(!muteSound)
			soundManager.InitializeSoundManager(CameraManager.guiCamera.gameObject,gameStatus.savedProperties.fxVolume,gameStatus.savedProperties.musicVolume, gameObject.GetComponent<AllSounds> ());
		else
			soundManager.InitializeSoundManager(CameraManager.guiCamera.gameObject,0,0, gameObject.GetComponent<AllSounds> ());

		if(useMultilanguage)
		{
			SetCurrentLanguage();
		}
		else
		{
			languageLoaded = true;
		}
		
		InstantiateGamePlugins();

		if(useLogo)
		{
			ShowDeveloperLogo();
		}
		else
		{
			// Without a logo, logoClosed lets the first Update start the chain.
			logoClosed = true;
		}

		if(GeneralFunctions.IsMobile())
		{
			gameStatus.isPc = false;
		}
		else
		{
			gameStatus.isPc = true;
		}
	}

	void Update()
	{
		// The order of these blocks matters. Trace with no logo and no video: the first Update
		// turns logoClosed into adClosed. The next Update turns adClosed into videoClosed, and the
		// videoClosed block further down in that same Update loads the title interface or
		// schedules StartFromAnotherScene.
		if(adClosed)
		{
			adClosed = false;
			if(useVideo)
			{
				ShowIntroVideo();
			}
			else
			{
				videoClosed = true;
			}
		}

		if(logoClosed)
		{
			logoClosed = false;
			if(useAds)
			{
				adClosed = true;
			}
			else
			{
				adClosed = true;
			}
		}
		
		if(videoClosed)
		{
			videoClosed = false;
			// interfaceToShow names a prefab under Resources/Interfaces, loaded with nothing to
			// destroy and the animation played through.
			if(showTitleScreen)
                assetsLoader.LoadNewInterface (interfaceToShow.ToString (), null, true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString ());
            else
            {
				Debug.Log("NOT FIRST SCENE");
                // StartFromAnotherScene is invoked by name after one second, so renaming it breaks
                // this.
                base.Invoke("StartFromAnotherScene", 1f);
            }
		}
	}

	void Error(String error)
	{
		IsLoggingIn = false;
		gameStatus.isLoggedXbox = false;
		Debug.Log("ERROR IN SIGN IN GAME MANAGER-> "+error);
	}


	void WaitSomeTime()
	{

	}

	void StartFromAnotherScene()
	{
		// Raises onInterfaceWasLoaded with a null name, because no title interface was loaded.
		assetsLoader.TriggerInterfaceWasLoadedEvent(null);
	}

	void ShowIntroVideo()
	{
		videoManager.onVideoComplete += VideoIsComplete;
		videoManager.ShowVideo();
	}
	
	void ShowPublisherLogo()
	{
		publisherLogo = Instantiate(GameObject.Find("Logo").GetComponent<LogoHolder>().troopersLogo) as GameObject;
		// ShowDeveloperLogo runs by name three seconds later and destroys this publisher logo
		// first.
		Invoke("ShowDeveloperLogo",3f);
		
	}
	
	void ShowDeveloperLogo()
	{
		Destroy(publisherLogo);
		Debug.Log("show developer logo");
		logo = Instantiate(GameObject.Find("Logo").GetComponent<LogoHolder>().logo) as GameObject;
		// The completion event is static on LogoManager, so it is hooked on the class rather than
		// through logoManager.
		LogoManager.onLogoAnimationComplete += LogoAnimationIsComplete;
		logoManager.ShowLogo();
	}
	
	
	void InstantiateGamePlugins()
	{
		// The handler is hooked before Initialise so that a ready callback raised during it is
		// still received.
		Unibiller.onBillerReady += onBillerReady;
		Unibiller.Initialise(null);
	}
	
	private void onBillerReady(UnibillState obj)
	{
		InitaliseIAP();
	}
	
	public void InitaliseIAP()
	{
		// Each call rereads purchase counts from Unibiller and maps item names onto GameStatus
		// changes.
		PurchasableItem[] items = Unibiller.AllPurchasableItems;

		for(int i=0;i<items.Length;i++)
		{
			if(items[i].name == "PackUnlockSpecialLevels" && Unibiller.GetPurchaseCount(items[i]) > 0)
            {
					gameStatus.SetLockedLevelSpecialStatus();
					gameStatus.SetDoneSpecialLevels();
					gameStatus.SetIsAllLocked(false);
			}

			// The names UnlockSpecial1 to UnlockSpecial9 map to positions 0 to 8 of
			// GetSpecialLevelsLevelSelect; for example, UnlockSpecial3 uses element [2].
			for(int j=1;j<=9;j++)
            {
				if(items[i].name == ("UnlockSpecial"+j) && Unibiller.GetPurchaseCount(items[i]) > 0)
				{
					gameStatus.SetSpecialLevelsUnlockedFromInapps(gameStatus.GetSpecialLevelsLevelSelect()[j-1]);
					gameStatus.SetLockedLevelStatus(false,gameStatus.GetSpecialLevelsLevelSelect()[j-1]);
					gameStatus.SetDoneSpecialLevels(gameStatus.GetSpecialLevelsLevelSelect()[j-1]);
				}
			}

			
			for(int j=1;j<=4;j++)
			{
				// For Pack1 to Pack4, a purchase count that differs from consumableItems[j] moves
				// the whole Coins currency balance into game coins and debits it to zero. Since
				// indices 1 to 4 are read, consumableItems needs at least five entries. A second
				// differing pack in the same call finds a zero balance and adds nothing.
				if(items[i].name == ("Pack"+j) && Unibiller.GetPurchaseCount(items[i]) !=gameStatus.savedProperties.consumableItems[j])
				{					
					Debug.Log(" CUMPAR COINS");
					gameStatus.AddCoins((int)Unibiller.GetCurrencyBalance("Coins") );
					Unibiller.DebitBalance("Coins", Unibiller.GetCurrencyBalance("Coins"));
				}
			}
		}
	}
	
	
	private void SetCurrentLanguage()
	{
		// -1 marks a language never chosen; the detected device language is stored in its place.
		if(gameStatus.savedProperties.language == -1)
		{
			gameStatus.savedProperties.language = (int)LanguageDetection.GetDeviceLanguage();
		}
        textManager.SetCurrentLanguage(SuportedLanguages.EN);
	}
	
	
	
	private void LoadCloudData()
	{
		// This only hooks the callback. CloudLoadingIsDone falls back to local data on any result
		// other than SUCCESS.
		cloudSaveManager.onCloudLoadingDone += CloudLoadingIsDone;
	}
	
	private void LoadLocalData()
	{
		// The handler is hooked before the two load calls so that a completion raised during them
		// is received.
		saveManger.onLoadingDone += LocalLoadingIsDone;
		gameStatus.LoadGeneralProperties();
		gameStatus.LoadGameProperties();
	}

	private void VideoIsComplete()
	{
		videoClosed = true;
		videoManager.onVideoComplete -= VideoIsComplete;
		videoManager.DestroyVideo();
		// After this, ShowIntroVideo has no manager to use, and OnDisable's unhook lands in its
		// catch.
		videoManager = null;
	}
	
	private void LogoAnimationIsComplete()
	{
		Debug.Log("Logo closed event received ");
		
		// The next Update picks this up and continues the intro chain.
		logoClosed = true;
		LogoManager.onLogoAnimationComplete -= LogoAnimationIsComplete;
		logoManager.DestroyLogo();
		logoManager=null;
		Destroy(logo);

		// This also removes the scene object named Logo, whose LogoHolder supplied the logo
		// prefabs.
		Destroy(GameObject.Find("Logo"));
		logo = null;
		publisherLogo = null;
	}
	
	private void LanguageSetIsDone(LanguageMessages error)
	{
		languageLoaded=true;
	}
	
	private void CloudLoadingIsDone(LoadMessages error)
	{
		cloudSaveManager.onCloudLoadingDone -= CloudLoadingIsDone;
		if (error == LoadMessages.SUCCESS)
		{
			saveLoaded = true;
		}
		else
		{
			LoadLocalData();
		}
	}
	
	private void LocalLoadingIsDone(LoadMessages error)
	{
		saveManger.onLoadingDone -=LocalLoadingIsDone;
		if (error == LoadMessages.SUCCESS)
		{
			saveLoaded = true;
		}
	}
}
