/*
 * Shows and toggles the player's settings for control scheme, vibration, music and sound effects.
 * Start loads each flag from the shared game status or the sound manager, caches the label meshes
 * and draws them. Each click plays the button sound and goes to one toggle. The toggle flips its
 * flag, pushes volumes where relevant, redraws every label through CheckButtonStatus and hands the
 * new value back. Between clicks the fields here hold what is shown on screen, and the game status
 * is saved when the object is destroyed.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class SettingsController : GenericInterfaceController
{
		/// <summary>
		/// Local copies of the settings; each toggle flips one of these and then passes it back to
		/// the game status or the sound manager.
		/// </summary>
		bool isSteeringWheel;
		bool vibrateOn;
		bool musicOn;
		bool fxOn;
		TextMesh controlText;
		TextMesh musicText;
		TextMesh soundText;
		TextMesh vibrateText;
		
		IMultilanguage textManager;
		ISound soundManager;
		Color unavailableColor;
		
		public override void Start ()
		{
				base.Start ();
				isSteeringWheel = gameStatus.GetCurrentControl ();
				vibrateOn = gameStatus.GetVibrateStatus ();
				
				soundManager = Singleton<GameManager>.Instance.GetSoundManager ();

				textManager = Singleton<GameManager>.Instance.GetTextmanager ();
				controlText = GameObject.Find ("ControlText").GetComponent<TextMesh> ();
				musicText = GameObject.Find ("MusicStatusText").GetComponent<TextMesh> ();
				soundText = GameObject.Find ("SoundStatusText").GetComponent<TextMesh> ();
				vibrateText = GameObject.Find ("VibrateStatusText").GetComponent<TextMesh> ();

				gameStatus.SetCurrentInterface (gameObject.name);
				musicOn = soundManager.GetMusicStatus ();
				fxOn = soundManager.GetFxStatus ();

				// Half-transparent white, used to dim the settings that cannot be changed on PC.
				unavailableColor = new Color (1, 1, 1, 0.5f);
				
				// The text manager and all four label meshes must be assigned before this call,
				// since CheckButtonStatus writes into them.
				CheckButtonStatus ();
				UpdateLanguage ();
		}
		
		public override void PerformClickActions (GameObject button)
		{
				if (button.name == AllButtons.SoundButton_Settings.ToString()) {
						soundManager.AddFxSound (SoundNames.ButtonGeneric, false);
						CheckFx ();
				} 
				if (button.name == AllButtons.MusicButton_Settings.ToString()) {
						soundManager.AddFxSound (SoundNames.ButtonGeneric, false);
						
						CheckMusic ();
				} 
				if (button.name == AllButtons.VibrateButton_Settings.ToString()) {
						soundManager.AddFxSound (SoundNames.ButtonGeneric, false);
						CheckVibrate ();
				} 
				if (button.name == AllButtons.CloseButton_Settings.ToString()) {
						soundManager.AddFxSound (SoundNames.ButtonGeneric, false);
						LoadNewInterface (GUIInterfaceNames.TitleScreen.ToString (), gameObject, true, LoadingDirection.BottomToTop, LoadingGraphics.LoadingPrefab.ToString());
						DisableButtons ();
				}
				if (button.name == AllButtons.ControlButton_Settings.ToString()) {
						soundManager.AddFxSound (SoundNames.ButtonGeneric, false);
						CheckControl ();
				}
				if (button.name == AllButtons.ResetButton_Settings.ToString()) {
						soundManager.AddFxSound (SoundNames.ButtonGeneric, false);
						ResetAll ();
				}		
		}
		
		void ResetAll ()
		{
				// Clears every PlayerPrefs key; the flags, volumes and labels on this screen stay
				// as they were, and OnDestroy still calls SaveGameStatus afterwards.
				PlayerPrefs.DeleteAll ();
		}
		
		void CheckMusic ()
		{
				// Music is all or nothing: volume 0 when off and 1 when on, set on both the sound
				// manager and the game status so playback and saved data agree.
				if (musicOn) {
						musicOn = false;
						soundManager.SetMusicVolume (0f);
						gameStatus.SetMusicVolume (0f);
				} else {
						musicOn = true;
						soundManager.SetMusicVolume (1.0f);
						gameStatus.SetMusicVolume (1.0f);
				}
								
				// Labels are redrawn before the status reaches the sound manager; both use the
				// flag already flipped above.
				CheckButtonStatus ();
				soundManager.SetMusicStatus (musicOn);
		}
		
		void CheckFx ()
		{
				if (fxOn) {
						fxOn = false;
						soundManager.SetFxVolume (0f);
						gameStatus.SetFxVolume (0f);
				} else {
						fxOn = true;
						soundManager.SetFxVolume (1.0f);
						gameStatus.SetFxVolume (1.0f);
				}
				
				CheckButtonStatus ();
				soundManager.SetFxStatus (fxOn);
		}
		
		void CheckControl ()
		{
				// Switches between steering wheel (true) and arrow buttons (false); the label
				// shows the new scheme before the game status receives it.
				if (isSteeringWheel) {
						isSteeringWheel = false;
				} else {
						isSteeringWheel = true;
				}
				
				CheckButtonStatus ();
				
				gameStatus.SetCurrentControl (isSteeringWheel);
		}
		
		void CheckVibrate ()
		{
				if (vibrateOn) {
						vibrateOn = false;
				} else {
						vibrateOn = true;
				}
				
				CheckButtonStatus ();
				
				gameStatus.SetVibrateStatus (vibrateOn);
		}
		
		void UpdateLanguage ()
		{
		}
		
		/// <summary>
		/// Redraws all status labels from the local flags. On PC, vibration and control cannot be
		/// changed: their colliders are disabled and their labels dimmed. The control label reads
		/// the arrow-buttons text whatever isSteeringWheel holds, and the vibrate label keeps its
		/// text and only gets the dim colour. On other platforms the on/off labels turn green or
		/// red. Music and sound labels are drawn the same way on every platform.
		/// </summary>
		void CheckButtonStatus ()
		{
				if (gameStatus.isPc) {
						GameObject.Find ("VibrateButton_Settings").collider.enabled = false;
						GameObject.Find ("VibrateText1").GetComponent<TextMesh> ().color = unavailableColor;
						vibrateText.color = unavailableColor;

						GameObject.Find ("ControlButton_Settings").collider.enabled = false;
						controlText.text = textManager.GetText (TextIds.arrowButtons_id.ToString ());
						controlText.color = unavailableColor;
				} else {
						if (isSteeringWheel) {
								controlText.text = textManager.GetText (TextIds.steeringWheel_id.ToString ());
						} else {
								controlText.text = textManager.GetText (TextIds.arrowButtons_id.ToString ());
						}
						if (vibrateOn) {
								vibrateText.text = textManager.GetText (TextIds.on_id.ToString ());
								vibrateText.color = Color.green;
						} else {
								vibrateText.text = textManager.GetText (TextIds.off_id.ToString ());
								vibrateText.color = Color.red;
						}
				}
				
				if (musicOn) {
						musicText.text = textManager.GetText (TextIds.on_id.ToString ());
						musicText.color = Color.green;
				} else {
						musicText.text = textManager.GetText (TextIds.off_id.ToString ());
						musicText.color = Color.red;
				}
				
				if (fxOn) {
						soundText.text = textManager.GetText (TextIds.on_id.ToString ());
						soundText.color = Color.green;
				} else {
						soundText.text = textManager.GetText (TextIds.off_id.ToString ());
						soundText.color = Color.red;
				}
		}
		
		public override void OnDestroy ()
		{
				base.OnDestroy ();
				// Persists whatever the toggles changed when the screen goes away, including when
				// it is replaced by the title screen.
				gameStatus.SaveGameStatus ();
		}
		
		public override void BackButtonPresssed ()
		{
				base.BackButtonPresssed ();
				LoadNewInterface (GUIInterfaceNames.TitleScreen.ToString (), gameObject, true, LoadingDirection.Default, LoadingGraphics.LoadingPrefab.ToString());
		}
}
