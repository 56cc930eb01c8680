/*
 * Drives screen changes behind a loading animation. Each Load call starts the first half of the
 * animation, stores one pending target and hooks a handler to the animation's positive-done event.
 * That handler either swaps in a prefab from Resources/Interfaces or loads a scene, which then
 * comes back through OnLevelWasLoaded. If the continue flag is set, it plays the second half,
 * unloads unused assets and raises onInterfaceWasLoaded with the target name. Otherwise it raises
 * onMiddleTransitionReached and stops at the midpoint. The fields hold a single request, so only
 * one transition should run at a time.
 */
using UnityEngine;

public class AssetsLoaderManager : Singleton<AssetsLoaderManager>, ILoader {

	public ILoadingAnimation loadingAnimation;
	public static bool showAd=false;
	private string levelToLoad;
	private string interfaceToLoad;
	private GameObject interfaceToDestroy;
	private bool loadInterface;
	private GameObject currentLoadingInterface;
	private bool continueTransition;
	public static int currentRestarts = 0;
	int nrOfRestarts = 3;

	public event MiddleTransitionReached onMiddleTransitionReached;

	public event InterfaceWasLoaded onInterfaceWasLoaded;

	public event PopupWasClosed onPopupWasClosed;

	void Start(){

		// loadingAnimation is null until this runs, so no Load method may be called before Start.
		loadingAnimation = gameObject.AddComponent<LoadingAnimationManager>();
	
	}

	//needed
	public void TriggerMiddleTransitionReachedEvent()
	{
		if (onMiddleTransitionReached != null)
		{
			onMiddleTransitionReached();
		}
	}

	//needed
	public void TriggerInterfaceWasLoadedEvent(string currentLoadedInterface)
	{
		if (onInterfaceWasLoaded != null)
		{
			onInterfaceWasLoaded(currentLoadedInterface);
		}
	}

	public void TriggerPopupWasClosedEvent(GameObject parent)
	{
		if (onPopupWasClosed != null)
		{
			onPopupWasClosed(parent);
		}
	}

	public void LoadNewInterface(string interfaceName, GameObject _interfaceToDestroy, bool autotransition, LoadingDirection direction, string graphicForLoad)
	{
			loadingAnimation.StartInterfaceTransition(graphicForLoad,direction);
			interfaceToLoad = interfaceName;
			interfaceToDestroy = _interfaceToDestroy;
			continueTransition = autotransition;
			loadingAnimation.onPositiveTransitionDone += BeginLoadingInterfaceProcess;
	}
	
	//for controller
	public void LoadNewScene(string sceneName, bool autoTransition, LoadingDirection direction, string graphicForLoad)
	{
		loadingAnimation.StartInterfaceTransition(graphicForLoad, direction);
		levelToLoad = sceneName;
		//set by default
		interfaceToLoad = levelToLoad;
		continueTransition = autoTransition;
		loadingAnimation.onPositiveTransitionDone += BeginLoadingLevelProcess;
	}

	public void LoadInterfaceInNewScene(string sceneName, string interfaceName, bool autotransition, LoadingDirection direction, string graphicForLoad)
	{
		loadingAnimation.StartInterfaceTransition(graphicForLoad, direction);
		levelToLoad=sceneName;
		interfaceToLoad = interfaceName;
		continueTransition = autotransition;
		// This is read in ContinueLevelTransition once the scene has arrived, so the interface
		// prefab is spawned inside the new scene.
		loadInterface = true;
		loadingAnimation.onPositiveTransitionDone += BeginLoadingLevelProcess;		
	}
	//needed
	public void LoadPopup(string popupName, GameObject parent)
	{
		// Instantiate appends "(Clone)" to the object's name; resetting it keeps the popup's name
		// equal to popupName.
		GameObject popup = Instantiate(Resources.Load("Popups/" + popupName)) as GameObject;
		popup.name = popupName;
		popup.GetComponent<GenericPopup>().SetParent(parent);
		Debug.Log("LoadPopUp");
	}
	//needed
	private void BeginLoadingInterfaceProcess()
	{
		// Every Load call adds this handler again, so it unhooks itself first to run once per
		// transition.
		loadingAnimation.onPositiveTransitionDone -= BeginLoadingInterfaceProcess;
		UnityEngine.Object.Destroy(interfaceToDestroy);
		currentLoadingInterface = Instantiate(Resources.Load("Interfaces/" + interfaceToLoad)) as GameObject;
		currentLoadingInterface.name = interfaceToLoad;

		if(continueTransition)
		{
			ContinueInterfaceTransition();
		}
		else
		{
			TriggerMiddleTransitionReachedEvent();
		}
	}
	//needed
	private void ContinueInterfaceTransition()
	{	
		loadingAnimation.ContinueInterfaceTransition();
		loadingAnimation.onNegativeTransitionDone += LoadingInterfaceComplete;
	}
	//needed
	void LoadingInterfaceComplete()
	{

		loadingAnimation.onNegativeTransitionDone -= LoadingInterfaceComplete;
		// This runs after the old interface has been destroyed, so that interface's assets can be
		// released.
		Resources.UnloadUnusedAssets();
		TriggerInterfaceWasLoadedEvent(interfaceToLoad);
	}
	//needed
	void BeginLoadingLevelProcess()
	{
		// The new scene is not ready when this call returns; work resumes in OnLevelWasLoaded.
		Application.LoadLevel(levelToLoad);
		loadingAnimation.onPositiveTransitionDone -= BeginLoadingLevelProcess;
	}
	//needed
	void OnLevelWasLoaded(int iLevel)
	{
		Debug.Log("IV OnLevelWasLoaded" + Application.loadedLevelName);
		// When GameManager adds this component, it sits on an object kept by DontDestroyOnLoad,
		// which is why it still receives this callback after the load.
		if(continueTransition)
		{
			ContinueLevelTransition();
		}
		else
		{
			TriggerMiddleTransitionReachedEvent();
		}

	}

	public void ContinueLevelTransition()
	{

		// Example: LoadInterfaceInNewScene("Level1", "HUD", ...) loads Level1 and arrives here
		// with loadInterface true. It spawns Interfaces/HUD, and with continueTransition forced
		// true it finishes the animation and reports "HUD".
		if(loadInterface)
		{			
			loadInterface = false;
			continueTransition = true;
			BeginLoadingInterfaceProcess();
		}
		else
		{
			loadingAnimation.ContinueInterfaceTransition();
			loadingAnimation.onNegativeTransitionDone += LoadingLevelComplete;
		}
	}
	//needed
	void LoadingLevelComplete()
	{
		loadingAnimation.onNegativeTransitionDone -= LoadingLevelComplete;
		Resources.UnloadUnusedAssets();
		TriggerInterfaceWasLoadedEvent(interfaceToLoad);
	}
}
