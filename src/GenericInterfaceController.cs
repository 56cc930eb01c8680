/*
 * Abstract base for menu screens. It gets the game manager's loader, then waits for the game
 * status and input manager, and hooks up click and back-button handlers once the loader reports
 * that the interface has loaded. Opening a popup turns the buttons off. The loader's popup-closed
 * event turns them back on, but only for the controller whose object was the popup's parent. A
 * shared static counter goes up as each controller finishes setup and down as each one gets its
 * loaded event. Subclasses override PerformClickActions and BackButtonPresssed to react to input.
 */
using System.Collections;
using UnityEngine;
using Vectrosity;
using System.Collections.Generic;

public abstract class GenericInterfaceController : MonoBehaviour {

	public GameObject left;
	protected ILoader loader;
	public static int nrEvenimente = 0;
	protected bool viewIsEnabled;
	private bool allWasLoaded;
	protected IInput inputManager;
	protected GameStatus gameStatus;
	private bool backButtonPressed;

	public virtual void Start () 
	{
		StartCoroutine(InitializeGenericInterfaceController());
	}

	/// <summary>
	/// Subscribes to the loaded event first, then yields one frame at a time until both GameStatus
	/// and the input manager are available.
	/// </summary>
	public virtual IEnumerator InitializeGenericInterfaceController ()
	{
		loader = Singleton<GameManager>.Instance.GetAssetLoader();
		AddListeners();

		gameStatus = Singleton<GameManager>.Instance.GetGameStatus();
		while(gameStatus == null)
		{
			gameStatus = Singleton<GameManager>.Instance.GetGameStatus();
			yield return null;
		}

		inputManager = Singleton<GameManager>.Instance.GetInputManager();
		while(inputManager == null)
		{
			inputManager = Singleton<GameManager>.Instance.GetInputManager();
			yield return null;
		}
		nrEvenimente ++;
		if(allWasLoaded)
		{
			EnableButtons();
		}
		
		loader.onPopupWasClosed += EnableInterface;
	}

	public virtual void AddListeners ()
	{
		loader.onInterfaceWasLoaded += AllWasLoaded;
	}

	/// <summary>
	/// Shrinks this object by 0.01 per axis each frame while the left anchor's screen x is below 0.
	/// It grows back in 0.01 steps only when x is above 30 and the scale is under 1. Between 0 and
	/// 30 the scale holds.
	/// </summary>
	public virtual void Update () 
	{
		if(left)
		{
			if(GeneralFunctions.WorldToScreen(left.transform.position, CameraManager.guiCamera).x < 0)
			{
				transform.localScale = new Vector3 (transform.localScale.x - 0.01f, transform.localScale.y - 0.01f, transform.localScale.z - 0.01f);

			}
			else if(GeneralFunctions.WorldToScreen(left.transform.position, CameraManager.guiCamera).x > 30)
			{
				if(transform.localScale.x < 1)
				{
					transform.localScale = new Vector3 (transform.localScale.x + 0.01f, transform.localScale.y + 0.01f, transform.localScale.z + 0.01f);
					
				}
			}

		}
	}

	public void EnableInterface (GameObject parent)
	{
		if(parent == gameObject)
		{
			EnableButtons();
		}
	}

	public void DisableInterface ()
	{
		DisableButtons();
	}

	private void AllWasLoaded(string currentInterface)
	{
		loader.onInterfaceWasLoaded -= AllWasLoaded;
		nrEvenimente --;
		allWasLoaded = true;
		if(inputManager != null)
		{
			EnableButtons();
		}
	}

	/// <summary>
	/// The viewIsEnabled guard stops the handlers being added twice, and resetting
	/// backButtonPressed lets the back action fire again.
	/// </summary>
	public virtual void EnableButtons()
	{
		if(!viewIsEnabled)
		{
			backButtonPressed = false;
			inputManager.SetCamera(CameraManager.guiCamera);
			inputManager.onButtonUp += PerformClickActions;
			inputManager.onBackButtonPressed += PerformBackButtonAction;
			viewIsEnabled = true;
		}
	}

	public virtual void DisableButtons()
	{
		if(viewIsEnabled)
		{
			inputManager.onButtonUp -= PerformClickActions;
			inputManager.onBackButtonPressed -= PerformBackButtonAction;
			viewIsEnabled = false;
		}
	}

	public virtual void OnDestroy()
	{
		DisableInterface();
		try
		{
			loader.onPopupWasClosed -= EnableInterface;
			loader.onInterfaceWasLoaded -= AllWasLoaded;
		}
		catch{}
	} 

	public virtual void PerformClickActions(GameObject button)
	{
		
	}

	/// <summary>
	/// Calls BackButtonPresssed only for the first press after the buttons were enabled; later
	/// presses do nothing until EnableButtons clears the flag.
	/// </summary>
	private void PerformBackButtonAction()
	{
		if(!backButtonPressed)
		{
			BackButtonPresssed();
		}
		backButtonPressed = true;
	}


	public virtual void BackButtonPresssed()
	{
		
	}
	
	public virtual void LoadNewInterface (string interfaceName, GameObject interfaceToDestroy, bool autotransition, LoadingDirection direction, string graphicForLoad)
	{
		loader.LoadNewInterface(interfaceName, interfaceToDestroy, autotransition, direction, graphicForLoad);
	}
	
	public virtual void LoadNewScene (string sceneName, bool autotransition, LoadingDirection direction, string graphicForLoad)
	{
		loader.LoadNewScene(sceneName, autotransition, direction, graphicForLoad);
	}
	
	public virtual void LoadInterfaceInNewScene (string sceneName, string interfaceName, bool autotransition, LoadingDirection direction, string graphicForLoad)
	{
		loader.LoadInterfaceInNewScene(sceneName, interfaceName, autotransition, direction, graphicForLoad);
	}
	
	/// <summary>
	/// The buttons stay off until the loader raises onPopupWasClosed with this object as the
	/// parent.
	/// </summary>
	public virtual void LoadPopup (string popupName, GameObject parent)
	{
		DisableButtons();
		loader.LoadPopup(popupName, parent);
	}
	
	
}
