/*
 * Base of every popup. Start takes the managers and plays InitialAnimation, which ends in
 * EnablePopup (button up and back button handled). ClosePopup slides the popup out to
 * DestroyPopup, which destroys it and raises the loader's popup-closed event with its parent.
 */
using UnityEngine;

public class GenericPopup : MonoBehaviour
{
	protected ILoader loader;
	protected GameStatus gameStatus;
	protected IInput inputManager;
	protected ISound soundManager;
	protected IMultilanguage textManager;
	protected ITweenAnimation tween;
	protected GameObject parent;
	/// <summary>
	/// Seconds taken by both the slide in and the slide out.
	/// </summary>
	protected float timeForTween = 0.3f;
	/// <summary>
	/// Set while the input handlers are subscribed, so repeated EnablePopup or DisablePopup calls
	/// never add or remove them twice.
	/// </summary>
	private bool popupIsEnabled;

	public virtual void Start()
	{
		loader = Singleton<GameManager>.Instance.GetAssetLoader();
		gameStatus = Singleton<GameManager>.Instance.GetGameStatus();
		inputManager = Singleton<GameManager>.Instance.GetInputManager();
		soundManager = Singleton<GameManager>.Instance.GetSoundManager();
		textManager = Singleton<GameManager>.Instance.GetTextmanager();
		tween = Singleton<GameManager>.Instance.GetTweenAnimationManager();
		InitialAnimation();
	}

	public void SetParent(GameObject _parent)
	{
		parent = _parent;
	}

	public virtual void InitialAnimation()
	{
		// Slides from 5 units below up to the current position, then calls EnablePopup on this
		// object; until then input is not hooked, so taps during the slide are ignored.
		tween.MakeTween(MoveTween.MoveFrom, gameObject, transform.position.x, transform.position.y - 5, transform.position.z, timeForTween, iTween.EaseType.linear, false, "EnablePopup", gameObject, 0, string.Empty);
	}

	public void EnablePopup()
	{
		if(!popupIsEnabled)
		{
			inputManager.SetCamera(CameraManager.popupCamera);
			inputManager.onButtonUp += PerformClickActions;
			inputManager.onBackButtonPressed += BackButtonPresssed;
			popupIsEnabled = true;
		}
	}

	public virtual void DisablePopup()
	{
		if(popupIsEnabled)
		{
			inputManager.onButtonUp -= PerformClickActions;
			inputManager.onBackButtonPressed -= BackButtonPresssed;
			popupIsEnabled = false;
		}
	}

	public virtual void ClosePopup()
	{
		// Input stays subscribed while the popup slides 5 units down; it is released in OnDestroy,
		// after DestroyPopup.
		tween.MakeTween(MoveTween.MoveTo, gameObject, transform.position.x, transform.position.y - 5, transform.position.z, timeForTween, iTween.EaseType.linear, false, "DestroyPopup", gameObject, 0, string.Empty);
	}

	public void DestroyPopup()
	{
		// Unity destroys the object at the end of the frame, so the closed event is raised while
		// it still exists, with the parent given to SetParent.
		Destroy(gameObject);
		loader.TriggerPopupWasClosedEvent(parent);
	}

	/// <summary>
	/// Empty here; subclasses override it to react to the released button.
	/// </summary>
	public virtual void PerformClickActions(GameObject button)
	{
	}

	public virtual void BackButtonPresssed()
	{
		ClosePopup();
	}

	public virtual void OnDestroy()
	{
		DisablePopup();
	}
}
