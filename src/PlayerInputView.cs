/*
 * Converts on-screen button presses and arrow keys into pressed and released key events on its
 * IPlayerInput. InitiatePlayerInput must be called first: it stores the controller and the
 * managers, and waits for the asset loader to report a loaded interface. Only then does
 * EnableInterface subscribe to button events and let Update poll the keyboard. OnDisable
 * unsubscribes and stops polling.
 */
using UnityEngine;


public class PlayerInputView : MonoBehaviour
{
    private IInput inputManager;
    private IPlayerInput playerInputController;
    private ILoader assetsLoader;

    private bool playerInputViewIsActive;

    /// <summary>
    /// Everything else depends on this call: without it the managers stay null and the view never
    /// activates.
    /// </summary>
    public void InitiatePlayerInput(IPlayerInput inputController)
    {
        playerInputController = inputController;

        inputManager = Singleton<GameManager>.Instance.GetInputManager();
        assetsLoader = Singleton<GameManager>.Instance.GetAssetLoader();
        assetsLoader.onInterfaceWasLoaded += AllWasLoaded;
    }

    /// <summary>
    /// Unsubscribes on the first load notice, so later interface loads do not subscribe the button
    /// handlers again.
    /// </summary>
    private void AllWasLoaded(string currentInterface)
    {
        assetsLoader.onInterfaceWasLoaded -= AllWasLoaded;
        EnableInterface();
    }

    void OnDestroy()
    {
        assetsLoader.onInterfaceWasLoaded -= AllWasLoaded;
    }

    private void EnableInterface()
    {
        playerInputViewIsActive = true;

        inputManager.onButtonPressed += PerformButtonPressedActions;

        inputManager.onButtonUp += PerformButtonUpActions;
    }

    private void DisableInterface()
    {
        playerInputViewIsActive = false;

        inputManager.onButtonPressed -= PerformButtonPressedActions;

        inputManager.onButtonUp -= PerformButtonUpActions;

    }

    private void OnDisable()
    {
        DisableInterface();
    }

    /// <summary>
    /// Buttons are matched by comparing the object's name with the AllButtons enum member's text. A
    /// button whose name matches none of them is ignored.
    /// </summary>
    private void PerformButtonPressedActions(GameObject button, Vector2 position)
    {
        if (button.name == AllButtons.UpButton_InGameInterface.ToString())
        {
            playerInputController.TriggerScreenControllPressedEvent(Keys.up);
        }

        if (button.name == AllButtons.DownButton_InGameInterface.ToString())
        {
            playerInputController.TriggerScreenControllPressedEvent(Keys.down);
        }

        if (button.name == AllButtons.LeftButton_InGameInterface.ToString())
        {
            playerInputController.TriggerScreenControllPressedEvent(Keys.left);
        }

        if (button.name == AllButtons.RightButton_InGameInterface.ToString())
        {
            playerInputController.TriggerScreenControllPressedEvent(Keys.right);
        }
    }

    private void PerformButtonUpActions(GameObject button)
    {
        if (button.name == AllButtons.UpButton_InGameInterface.ToString())
        {
            playerInputController.TriggerScreenControllReleasedEvent(Keys.up);
        }

        if (button.name == AllButtons.DownButton_InGameInterface.ToString())
        {
            playerInputController.TriggerScreenControllReleasedEvent(Keys.down);
        }

        if (button.name == AllButtons.LeftButton_InGameInterface.ToString())
        {
            playerInputController.TriggerScreenControllReleasedEvent(Keys.left);
        }

        if (button.name == AllButtons.RightButton_InGameInterface.ToString())
        {
            playerInputController.TriggerScreenControllReleasedEvent(Keys.right);
        }
    }

    void Update()
    {

        // GetKey is true on every frame a key is held, so the pressed event repeats each frame.
        // GetKeyUp is true only on the release frame, so the released event fires once.
        if (playerInputViewIsActive)
        {
            // Keyboard Key Pressed
            if (Input.GetKey(KeyCode.UpArrow))
            {
                playerInputController.TriggerScreenControllPressedEvent(Keys.up);
            }

            if (Input.GetKey(KeyCode.DownArrow))
            {
                playerInputController.TriggerScreenControllPressedEvent(Keys.down);
            }

            if (Input.GetKey(KeyCode.LeftArrow))
            {
                playerInputController.TriggerScreenControllPressedEvent(Keys.left);
            }

            if (Input.GetKey(KeyCode.RightArrow))
            {
                playerInputController.TriggerScreenControllPressedEvent(Keys.right);
            }
            // Keyboard Key Released


            if (Input.GetKeyUp(KeyCode.UpArrow))
            {
                playerInputController.TriggerScreenControllReleasedEvent(Keys.up);
            }

            if (Input.GetKeyUp(KeyCode.DownArrow))
            {
                playerInputController.TriggerScreenControllReleasedEvent(Keys.down);
            }

            if (Input.GetKeyUp(KeyCode.LeftArrow))
            {
                playerInputController.TriggerScreenControllReleasedEvent(Keys.left);
            }

            if (Input.GetKeyUp(KeyCode.RightArrow))
            {
                playerInputController.TriggerScreenControllReleasedEvent(Keys.right);
            }
            
        }
    }
}
