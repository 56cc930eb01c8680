/*
 * Turns touches, or mouse input on PC, into button and screen events. Each frame it casts a ray
 * from activeCamera onto the Buttons layer and raises down, up, pressed, moved and hover events
 * for the object hit, plus screen touch events for every contact. On touch devices it compares the
 * buttons hit this frame with those from last frame, so it can send a release when a finger leaves
 * a button. Escape raises the back event; nothing else happens until SetCamera supplies a camera
 * and the game status.
 */
using UnityEngine;

using System;
using System.Collections.Generic;


public class InputManager : MonoBehaviour, IInput
{
    public event ButtonDown onButtonDown;

    public event ButtonUp onButtonUp;

    public event ButtonHover onButtonHover;

    public event ScreenTouch onScreenTouch;

    public event ButtonPressed onButtonPressed;

    public event BackButtonPressed onBackButtonPressed;

    public event ScreenTouchEnded onScreenTouchEnded;

    public event ScreenTouchMoved onScreenMoved;

    public void TriggerBackButtonPressedEvent ()
    {
        if (onBackButtonPressed != null)
        {
            onBackButtonPressed();
        }
    }

    public void TriggerButtonPressedEvent (GameObject button, Vector2 position)
    {
        if (onButtonPressed != null)
        {
            onButtonPressed(button, position);
        }
    }

    public void TriggerButtonDownEvent (GameObject button)
    {
        if (onButtonDown != null)
        {
            onButtonDown(button);
        }
    }

    public void TriggerButtonUpEvent (GameObject button)
    {
        if (onButtonUp != null)
        {
            onButtonUp(button);
        }
    }

    public void TriggerButtonHoverEvent (GameObject button)
    {
        if (onButtonHover != null)
        {
            onButtonHover(button);
        }
    }

    public void TriggerScreenTouchEvent (Vector2 position)
    {
        if (onScreenTouch != null)
        {
            onScreenTouch(position);

        }
    }

    public void TriggerScreenTouchEndedEvent (Vector2 position)
    {
        if (onScreenTouchEnded != null)
        {
            onScreenTouchEnded(position);
        }
    }

    public void TriggerScreenMovedEvent (Vector2 position, GameObject button)
    {
        if (onScreenMoved != null)
        {
            onScreenMoved(position, button);
        }
    }

    RaycastHit hit;
    Ray ray;
    Touch touch;
    List<GameObject> touchList = new List<GameObject>();
    GameObject[] touchesOld;
    public Camera activeCamera;

    /// <summary>
    /// Update reads gamestatus.isPc whenever activeCamera is set, so this call, which fills both,
    /// must come before any input is handled.
    /// </summary>
    public void SetCamera (Camera currentCamera)
    {
        activeCamera = currentCamera;
        gamestatus = Singleton<GameManager>.Instance.GetGameStatus ();
    }

    GameStatus gamestatus;

    void Update ()
    {
        // Escape is also the key Unity reports for the Android back button, and it is checked even
        // when there is no camera.
        if (Input.GetKeyDown (KeyCode.Escape))
        {
            TriggerBackButtonPressedEvent ();
        }

        if (activeCamera)
        {
            if (gamestatus.isPc == false)
            {
                if (Input.touchCount > 0)
                {
                    // Last frame's hit list is copied aside and cleared, so after the loop
                    // touchList holds only the buttons under a finger this frame.
                    touchesOld = new GameObject[touchList.Count];
                    touchList.CopyTo (touchesOld);
                    touchList.Clear ();

                    for (int i = 0; i < Input.touchCount; ++i)
                    {
                        touch = Input.GetTouch (i);

                        // Screen events fire for every touch on every frame, whether or not the
                        // touch is over a button.
                        TriggerScreenTouchEvent (touch.position);
                        if (touch.phase == TouchPhase.Ended)
                        {
                            TriggerScreenTouchEndedEvent (touch.position);
                        }

                        ray = activeCamera.ScreenPointToRay (Input.GetTouch (i).position);

                        if (Physics.Raycast (ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer ("Buttons")))
                        {
                            touchList.Add (hit.collider.gameObject);
                            if (touch.phase == TouchPhase.Began)
                            {
                                TriggerButtonDownEvent (hit.collider.gameObject);
                            }
                            if (touch.phase == TouchPhase.Ended)
                            {
                                TriggerButtonUpEvent (hit.collider.gameObject);
                                print ("BUTTON UP " + hit.collider.gameObject.ToString ());
                            }

                            if (touch.phase == TouchPhase.Moved)
                            {
                                TriggerScreenMovedEvent (touch.position, hit.collider.gameObject);
                            }

                            // Moved, Stationary and Canceled phases count as a held press; Began
                            // and Ended frames get down and up instead.
                            if (touch.phase != TouchPhase.Began && touch.phase != TouchPhase.Ended)
                            {
                                TriggerButtonPressedEvent (hit.collider.gameObject, touch.position);
                            }

                            TriggerButtonHoverEvent (hit.collider.gameObject);

                        }
                    }

                    // A button hit last frame but not this one gets an up event: a finger that
                    // slides from A onto B releases A here, since that touch never reached Ended
                    // over A.
                    foreach ( GameObject old in touchesOld)
                    {
                        if (!touchList.Contains (old))
                        {
                            print ("BUTTON UP 22222 ");
                            TriggerButtonUpEvent (old);
                        }
                    }

                }
                else {
                    // With no touches both lists are emptied, so the next touch starts with no
                    // earlier buttons to release.
                    touchesOld = new GameObject[0];
                    touchList.Clear ();
                }
            }
            else
            {
                // The mouse path keeps no hit history, so moving off a button while holding Fire1
                // sends no up event.
                touchesOld = new GameObject[0];
                touchList.Clear ();
                ray = activeCamera.ScreenPointToRay (Input.mousePosition);
                if (Input.GetButton ("Fire1"))
                    TriggerScreenTouchEvent (Input.mousePosition);
                if (Input.GetButtonUp ("Fire1"))
                    TriggerScreenTouchEndedEvent (Input.mousePosition);

                if (Physics.Raycast (ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer ("Buttons")))
                {

                    // Unlike the touch path, pressed also fires on the frame the button goes down,
                    // because GetButton is already true then.
                    if (Input.GetButton ("Fire1") == true)
                    {
                        TriggerButtonPressedEvent (hit.collider.gameObject, Input.mousePosition);
                    }
                    if (Input.GetButtonDown ("Fire1") == true)
                    {
                        TriggerButtonDownEvent (hit.collider.gameObject);
                    }
                    if (Input.GetButtonUp ("Fire1") == true)
                    {
                        TriggerButtonUpEvent (hit.collider.gameObject);
                    }

                    // Hover fires on every frame the cursor is over a button, whether Fire1 is
                    // held or not.
                    TriggerButtonHoverEvent (hit.collider.gameObject);
                }
            }
        }
    }
}
