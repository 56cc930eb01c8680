using UnityEngine;
using System.Collections;

public class TitleScreenController : GenericInterfaceController 
{
	private ISound soundManager;
	public GameObject singIn, avatar;
	public SpriteRenderer userPicture;
	public TextMesh userTag;
	private IMultilanguage textManager;
	private bool checkXbox = false;
	private bool anErrorOccured = false;
	private string errorText;
	
	// Use this for initialization
	
	public override void Start()
	{
		base.Start();

		checkXbox = true;

		//we get a reference to the sound manager here
		//we also add the SFX here that we need
		soundManager = GameManager.Instance.GetSoundManager();
		soundManager.AddLoopSound(SoundNames.TS_Music, true, true);
		
		//we get the reference to multilanguage manager so we can localize
		textManager = GameManager.Instance.GetTextmanager();
		
		//the following two methods should be called in all GUI scripts and ARE extremely
		//important for the game to function correctly!

		gameStatus.SetCurrentInterface(gameObject.name);
		GameManager.Instance.GetAdsManager().ShowBanner();
	}

	public override void PerformClickActions(GameObject button)
	{
		base.PerformClickActions(button);
		
		
		//to play a sound when a button is pressed
		if(button.name == AllButtons.BackButton_TitleScreen.ToString())
		{
			//we add a sound 
			soundManager.AddFxSound(SoundNames.ButtonGeneric, false);
			
			LoadPopup(PopupNames.ExitConfirmation_Popup.ToString(), gameObject);
			DisableButtons();

		}

		if(button.name == AllButtons.PlayButton_TitleScreen.ToString())
		{
			if(Input.touchCount>0)
			{
				gameStatus.isPc = false;
			}
			else
			{
				gameStatus.isPc = true;
			}
			//we add a sound 
			soundManager.AddFxSound(SoundNames.ButtonGeneric, false);

			LoadNewInterface(GUIInterfaceNames.SelectCharacter.ToString(),gameObject,true,LoadingDirection.LeftToRight,LoadingGraphics.LoadingPrefab.ToString());
			DisableButtons();
	
		}

		if(button.name == AllButtons.SettingsButton_TitleScreen.ToString())
		{
			Debug.Log("Settings" + Input.touchCount);
			if(Input.touchCount>0)
			{

				gameStatus.isPc = false;
			}
			else
			{
				gameStatus.isPc = true;
			}
			//we add a sound 
			soundManager.AddFxSound(SoundNames.ButtonGeneric, false);

			LoadNewInterface(GUIInterfaceNames.Settings.ToString(),gameObject,true,LoadingDirection.Default,LoadingGraphics.LoadingPrefab.ToString());
			DisableButtons();
			
		}
		if(button.name == AllButtons.Achievements_TitleScreen.ToString())
		{
			//we add a sound 
			soundManager.AddFxSound(SoundNames.ButtonGeneric, false);

			LoadNewInterface(GUIInterfaceNames.AchievementsScreen.ToString(),gameObject,true,LoadingDirection.Default,LoadingGraphics.LoadingPrefab.ToString());
			
		}

	}

	private void ShowMessage(string message)
	{
		//we parent it to the current gameObject because this GUI has navigation buttons and
		//we need to disable them
		LoadPopup(PopupNames.Info_Popup.ToString(),gameObject);
		GameObject.Find("Info_Popup").GetComponent<InfoPopUp>().SetText(message);
	}

	// Update is called once per frame
	public override void Update () 
	{
		base.Update();
		
		if(checkXbox)
		{
			if(GameManager.IsLoggingIn)
			{
				userTag.text = "Waiting";
				singIn.SetActive(false);
				avatar.SetActive(true);
			}
			else
			{
				checkXbox = false;
				DeactivateGameObjects();
			}
		}
	
		if(anErrorOccured)
		{
			anErrorOccured = false;
			ShowMessage(errorText);
		}
	
	}

	void DeactivateGameObjects()
	{
	}

	IEnumerator LoadUserData()
	{
		yield return null;
	}
	
	public override void OnDestroy()
	{
		base.OnDestroy();
		gameStatus.SaveGameStatus();
	}
	
	public override void BackButtonPresssed ()
	{
		base.BackButtonPresssed ();
		LoadPopup(PopupNames.ExitConfirmation_Popup.ToString(), gameObject);
		DisableButtons();
	}

	void OnGUI()
	{
	}

}
