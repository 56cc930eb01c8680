/*
 * Holds the shared UserInput flags and updates them from pressed and released events. At Start it
 * creates a PlayerInputView on the same object, which raises those events from on-screen buttons
 * and arrow keys. Other code reads the flags through GetInput.
 */
using UnityEngine;


public class PlayerInputController : MonoBehaviour, IPlayerInput
{
    public UserInput input = new UserInput();

    public event ScreenControllPressed onScreenControllReleased;

    public event ScreenControllPressed onScreenControllPressed;


    /// <summary>
    /// The view gets this controller as its event target, so the two components stay paired on one
    /// object.
    /// </summary>
    private void Start()
    {
        var view = gameObject.AddComponent<PlayerInputView>();
        view.InitiatePlayerInput(this);
    }

    /// <summary>
    /// The handlers are attached only while the component is enabled. Events triggered while it is
    /// disabled leave the flags unchanged.
    /// </summary>
    public void OnEnable()
    {
        onScreenControllPressed += ButtonPressedActions;
        onScreenControllReleased += ButtonReleasedActions;
    }

    public void OnDisable()
    {
        onScreenControllPressed -= ButtonPressedActions;
        onScreenControllReleased -= ButtonReleasedActions;
    }

    public void TriggerScreenControllReleasedEvent(Keys key)
    {
        if (onScreenControllReleased != null)
        {
            onScreenControllReleased(key);
        }
    }

    public void TriggerScreenControllPressedEvent(Keys key)
    {
        if (onScreenControllPressed != null)
        {
            onScreenControllPressed(key);
        }
    }

    private void ButtonReleasedActions(Keys key)
    {
        switch (key)
        {
            case Keys.up:
                input.up = false;
                break;
            case Keys.down:
                input.down = false;
                break;
            case Keys.left:
                input.left = false;
                break;
            case Keys.right:
                input.right = false;
                break;
        }
    }

    private void ButtonPressedActions(Keys key)
    {
        switch (key)
        {
            case Keys.up:
                input.up = true;
                break;
            case Keys.down:
                input.down = true;
                break;
            case Keys.left:
                input.left = true;
                break;
            case Keys.right:
                input.right = true;
                break;
        }
    }

    /// <summary>
    /// Returns the same instance on every call, so a caller keeps seeing later changes to the
    /// flags.
    /// </summary>
    public UserInput GetInput()
    {
        return input;
    }

    /// <summary>
    /// Clears the flags directly, without raising release events.
    /// </summary>
    public void ResetInput()
    {
        input.up = false;
        input.down = false;
        input.left = false;
        input.right = false;
    }

    
}
