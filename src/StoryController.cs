/*
 * Shows the story text and picture for the current world, then starts the selected level when
 * closed.
 */
using UnityEngine;

public class StoryController : GenericInterfaceController {

	int currentLevel;
	int currentWorld;
	
	TextMesh story;
	IMultilanguage textManager;
	public GameObject imgToChange;
	public Sprite[] states;

	ISound soundManager;

	
	public override void Start ()
	{
			base.Start();
			soundManager = Singleton<GameManager>.Instance.GetSoundManager ();

			currentLevel = gameStatus.GetSelectedLevel();
			currentWorld = gameStatus.GetCurrentWorld();
			
			textManager = Singleton<GameManager>.Instance.GetTextmanager();

			story = GameObject.Find("StoryText").GetComponent<TextMesh>();
			textManager.GetTextToMatchCollider("storyTextWorld"+currentWorld+"_id", story);
			
			gameStatus.SetCurrentInterface(gameObject.name);

			// currentWorld indexes states directly, so the array needs one sprite for each world
			// number in use.
			imgToChange.GetComponent<SpriteRenderer> ().sprite = states [currentWorld];
	}

	public override void PerformClickActions (GameObject button)
	{
			base.PerformClickActions (button);
			if( button.name == AllButtons.CloseButton_Story.ToString()){ 
				soundManager.AddFxSound (SoundNames.ButtonGeneric, false);
				DisableButtons();
				// Scene names are Level followed by the number, so level 3 loads Level3.
				LoadNewScene("Level"+currentLevel, true, LoadingDirection.LeftToRight, LoadingGraphics.LoadingPrefab.ToString());
			}
	}
	
}
