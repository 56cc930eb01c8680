/*
 * Turns a drag around the on-screen steering wheel into a rotation and a normalized steering
 * value. Once the input manager exists, the wheel's screen center is cached and handlers for
 * press, down and up are subscribed. Each drag sample adds the angle swept around that center,
 * clamped to plus or minus maxSteerWheelRotation. On release, Update eases the rotation back to
 * zero. Every frame steerWheelRotation is refreshed as rotation divided by the maximum, which
 * ranges from -1 to 1.
 */
using UnityEngine;
using System.Collections;

public class SteeringWheelController : MonoBehaviour
{
		
		IInput inputManager;
		Vector2 firstTouchOfTheWheelHitPoint;
		GameObject wheelGraphic;
		float actualAngle;
		Vector2 centerOfWheel;
		bool isFirstTouch = false;
		Vector2 initialPosition;
		float oldAngle;
		Vector2 actualTouch;
		float deltaAngle;
		bool isReleased = false;
		internal float steerWheelRotation;
		
		float currentSteerWheelRotation;
		float maxSteerWheelRotation = 360f;
		
		public delegate void ApplySteerWheel (float _steerWheelRotation);
		
		public event ApplySteerWheel onApplySteerWheel;
		
		void TriggerApplySteerWheelEvent (float _steerWheelRotation)
		{
				// Raises onApplySteerWheel only when something is subscribed.
				if (onApplySteerWheel != null) {
						onApplySteerWheel (_steerWheelRotation);
				}
		}
		
		void Start ()
		{
				StartCoroutine (InitializareSteeringWheel ());
		}
		
		IEnumerator InitializareSteeringWheel ()
		{
				inputManager = Singleton<GameManager>.Instance.GetInputManager ();
				while (inputManager == null) {
						inputManager = Singleton<GameManager>.Instance.GetInputManager ();
						yield return null;
				}
				wheelGraphic = GameObject.Find ("Steering-Wheel");
				// Cached once; all drag angles are measured around this screen point.
				centerOfWheel = GeneralFunctions.WorldToScreen (wheelGraphic.transform.position, CameraManager.guiCamera);
				
				inputManager.onButtonPressed += WheelPressed;
				inputManager.onButtonDown += InitialTouch;
				inputManager.onButtonUp += ReleasedButton;
				currentSteerWheelRotation = 0f;
				maxSteerWheelRotation = 360f;
		}
		
		void OnDestroy ()
		{
				if (inputManager != null) {
						inputManager.onButtonPressed -= WheelPressed;
						inputManager.onButtonDown -= InitialTouch;
						inputManager.onButtonUp -= ReleasedButton;
				}
		}
		
		void Update ()
		{
				if (isReleased) {
						RotateWheel ();
				}
				CalculateSteerWheel ();
		}
		
		void RotateWheel ()
		{
				// Moves the rotation 5 * deltaTime of the remaining way toward zero each frame and
				// applies it to the graphic.
				float tempCurrentSteerWheelRotation = Mathf.Lerp (currentSteerWheelRotation, 0, 5 * Time.deltaTime);
				deltaAngle = currentSteerWheelRotation - tempCurrentSteerWheelRotation;
				currentSteerWheelRotation = tempCurrentSteerWheelRotation;
				wheelGraphic.transform.localEulerAngles = new Vector3 (0, 0, -currentSteerWheelRotation);
		}
		
		void InitialTouch (GameObject button)
		{
				if (button.name == "SteeringWheelColider") {
						isFirstTouch = true;
						isReleased = false;
				}
		}
		
		void WheelPressed (GameObject button, Vector2 position)
		{
				
				if (button.name == "SteeringWheelColider") {
						if (isFirstTouch) {
								initialPosition = position;
                
								isFirstTouch = false;
								// The first sample after a touch only sets the reference angle, so
								// touching the wheel does not turn it.
								oldAngle = Mathf.Atan2 (centerOfWheel.y - initialPosition.y, centerOfWheel.x - initialPosition.x) * Mathf.Rad2Deg;
						}
						actualTouch = position;
						actualAngle = Mathf.Atan2 (centerOfWheel.y - actualTouch.y, centerOfWheel.x - actualTouch.x) * Mathf.Rad2Deg;
						// Shortest signed difference, so crossing the 180 degree seam works: going
						// from 170 to -170 gives -20, not 340.
						deltaAngle = Mathf.DeltaAngle (actualAngle, oldAngle);
                
						currentSteerWheelRotation += deltaAngle;
						// Clamped at one full turn each way; deltaAngle is zeroed when the limit
						// is hit.
						if (currentSteerWheelRotation > maxSteerWheelRotation) {
								currentSteerWheelRotation = maxSteerWheelRotation;
								deltaAngle = 0;
						}
						if (currentSteerWheelRotation < -maxSteerWheelRotation) {
								currentSteerWheelRotation = -maxSteerWheelRotation;
								deltaAngle = 0;
						}
						wheelGraphic.transform.localEulerAngles = new Vector3 (0, 0, -currentSteerWheelRotation);
						oldAngle = actualAngle;
				}
		}
		
		void ReleasedButton (GameObject button)
		{
				if (button.name == "SteeringWheelColider") {
						isReleased = true;
				}
		}
		
		void CalculateSteerWheel ()
		{
				// For example, a rotation of 180 degrees gives 0.5.
				steerWheelRotation = currentSteerWheelRotation / maxSteerWheelRotation;
		}
		
}
