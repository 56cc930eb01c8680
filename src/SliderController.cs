/*
 * Turns drags on the acceleration button into a pedal position and an acceleration value. An
 * initialization coroutine waits for the input manager, finds the pedal and its lower and upper
 * markers, and subscribes to press and release events. While pressed, the pedal follows the touch
 * vertically between the markers. Above its rest spot acceleration rises from 0 to 1, and below it
 * acceleration is -1. When released, Update eases the pedal back and holds acceleration at 0.
 */
using UnityEngine;
using System.Collections;

public class SliderController : MonoBehaviour
{
		
		IInput inputManager;
		internal GameObject referencePedala;
		float pedalaGlobalXPoz;
		GameObject referenceAccelerationButton;
		internal GameObject referencePedalaJos;
		internal GameObject referencePedalaSus;
		Vector3 initialPozPedala;
		float maxUpSliderLength;
		bool accelerationPressed;
		Vector2 actualTouch;
		bool accelerationReleased;
		internal float acceleration;
		internal float finalAcceleration;
		
		void Start ()
		{
				StartCoroutine ("InitializareSlider");
		}
		
		
		IEnumerator InitializareSlider ()
		{
				inputManager = Singleton<GameManager>.Instance.GetInputManager ();
				// Polls once per frame until the game manager has an input manager, so the
				// subscriptions below have a target.
				while (inputManager == null) {
						inputManager = Singleton<GameManager>.Instance.GetInputManager ();
						yield return null;
				}
				referencePedala = GameObject.Find ("Pedala");
				referencePedalaJos = GameObject.Find ("PedalaJos");
				referencePedalaSus = GameObject.Find ("PedalaSus");
				referenceAccelerationButton = GameObject.Find ("AccelerationButton");
				initialPozPedala = referencePedala.transform.localPosition;
				// Distance from rest to the upper marker; it must be positive, as SlidePressed
				// divides by it.
				maxUpSliderLength = referencePedalaSus.transform.localPosition.y - initialPozPedala.y;
				
				inputManager.onButtonPressed += SlidePressed;
				inputManager.onButtonUp += ReleasedButton;
		}
		
		void OnDestroy ()
		{
				if (inputManager != null) {
						inputManager.onButtonPressed -= SlidePressed;
						inputManager.onButtonUp -= ReleasedButton;
				}
		}
		
		void ReleasedButton (GameObject button)
		{
				if (button.name == "AccelerationButton") {
						accelerationPressed = false;
                
				}
		}
		
		void SlidePressed (GameObject button, Vector2 position)
		{
				if (button.name == "AccelerationButton") {
						accelerationPressed = true;
						// The pedal stays on the button's screen x; only the touch's y is used.
						pedalaGlobalXPoz = GeneralFunctions.WorldToScreen (referenceAccelerationButton.transform.position, CameraManager.guiCamera).x;
					
						actualTouch = position;
						Vector3 tempPoz = actualTouch;
						tempPoz.z = 0;
						tempPoz.x = pedalaGlobalXPoz;
						Vector3 tempWorldPoz = GeneralFunctions.ScreenToWorld (tempPoz, CameraManager.guiCamera);
						// Clamped in world space between the lower and upper markers.
						if (tempWorldPoz.y < referencePedalaJos.transform.position.y) {
								tempPoz = GeneralFunctions.WorldToScreen (referencePedalaJos.transform.position, CameraManager.guiCamera);
								tempWorldPoz = GeneralFunctions.ScreenToWorld (tempPoz, CameraManager.guiCamera);
						}
						if (tempWorldPoz.y > referencePedalaSus.transform.position.y) {
								tempPoz = GeneralFunctions.WorldToScreen (referencePedalaSus.transform.position, CameraManager.guiCamera);
								tempWorldPoz = GeneralFunctions.ScreenToWorld (tempPoz, CameraManager.guiCamera);
						}
						referencePedala.transform.position = new Vector3 (tempWorldPoz.x, tempWorldPoz.y, tempWorldPoz.z);
						// Within 0.1 of rest in local y, acceleration keeps its previous value.
						if (referencePedala.transform.localPosition.y < initialPozPedala.y - 0.1f) {
								acceleration = -1f;
						}
                  
						if (referencePedala.transform.localPosition.y > initialPozPedala.y + 0.1f) {
								// Fraction of upward travel, eased by a 1.5 power: with a travel
								// length of 2 and the pedal 1 above rest, travel is 0.5 and
								// acceleration is about 0.35.
								float pedalTravel = 1 - ((referencePedalaSus.transform.localPosition.y - referencePedala.transform.localPosition.y) / maxUpSliderLength);
								acceleration = (float)System.Math.Pow (pedalTravel, 1.5);
						}
				}
		}
		
		void Update ()
		{
				if (referencePedala && !accelerationPressed) {
						if (Mathf.Abs (referencePedala.transform.localPosition.y - initialPozPedala.y) > 0.1f) {
								float tempPedalaPozY = referencePedala.transform.localPosition.y;
								// Closes 3 * deltaTime of the remaining gap each frame and stops
								// once within 0.1 of rest.
								tempPedalaPozY = Mathf.Lerp (tempPedalaPozY, initialPozPedala.y, 3 * Time.deltaTime);
								referencePedala.transform.localPosition = new Vector3 (referencePedala.transform.localPosition.x, tempPedalaPozY, referencePedala.transform.localPosition.z);
						}
						acceleration = 0;
				}
		}
		
		
}
