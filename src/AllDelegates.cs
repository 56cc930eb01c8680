/*
 * Shared delegate types and small enums that let managers talk through events instead of direct
 * references: an implementation exposes an event of one of these types and listeners subscribe to
 * it. Input delegates carry the touched GameObject, a screen position, or both; loading delegates
 * carry a LoadMessages result; arrow-control delegates carry a Keys value.
 */
#region

using UnityEngine;

#endregion


/// <summary>
/// Delegate for communication between interface manager and ILoadInterface Script to know when the process is done
/// </summary>
public delegate void MiddleTransitionReached();

/// <summary>
/// Delegate for communication between Loader and async operation to know if it finished with errors or with sucess
/// </summary>
public delegate void LoadingDone(LoadMessages errorMessage);

/// <summary>
/// Delegate for communication between Loader and async operation to know if it finished with errors or with sucess
/// </summary>
public delegate void CloudLoadingDone(LoadMessages errorMessage);

/// <summary>
/// Delegate for the InterfaceManager Trigger the event telling that a popup was closed
/// </summary>
public delegate void PopupWasClosed(GameObject parent);

/// <summary>
/// Delegate for the InterfaceManager Trigger the event telling that the new interface was loaded
/// </summary>
public delegate void InterfaceWasLoaded(string currentInterface);


/// <summary>
/// Delegate for Communication between button, buttoncontroller and interfacemanger about a digital button press down
/// </summary>
public delegate void ButtonDown(GameObject button);

/// <summary>
/// Delegate for Communication between button, buttoncontroller and interfacemanger about a digital button released
/// </summary>
public delegate void ButtonUp(GameObject button);


/// <summary>
/// Delegate for Communication between button, buttoncontroller and interfacemanger about a digital button hover
/// </summary>
public delegate void ButtonHover(GameObject button);

/// <summary>
/// Delegate for Communication between button, buttoncontroller and interfacemanger about a digital button press
/// </summary>
public delegate void ButtonPressed(GameObject button, Vector2 position);

/// <summary>
/// Delegate for Communication between button, buttoncontroller and interfacemanger about a digital button press on the touch screen corresponding to it position.
/// </summary>
public delegate void ScreenTouch(Vector2 position);
/// <summary>
/// Same signature as ScreenTouch, so one handler method can be subscribed to both.
/// </summary>
public delegate void ScreenTouchEnded(Vector2 position);


/// <summary>
/// Delegate for Communication between button, buttoncontroller and interfacemanger about a digital button press on the touch screen corresponding to it position.
/// </summary>
public delegate void ScreenTouchMoved(Vector2 position, GameObject button);

/// <summary>
/// Delegate for Communication between button and backbuttoncontroller telling that the user pressed the back button
/// </summary>
public delegate void BackButtonPressed();

/// <summary>
/// For delegates ScreenControllPressed and ScreenControllReleased
/// </summary>
public enum Keys
{
    /// <summary>
    /// up is the zero value, so an unassigned Keys field or default(Keys) reads as up, not as no
    /// key.
    /// </summary>
    up,
    down,
    left,
    right
}

/// <summary>
/// Delegate for when an arrow touch controll is pressed
/// </summary>
public delegate void ScreenControllPressed(Keys key);

/// <summary>
/// Delegate for when an arrow touch controll is released
/// </summary>
public delegate void ScreenControllReleased(Keys key);

/// <summary>
/// Delegate for when the video finishes playing
/// </summary>
public delegate void VideoComplete();

/// <summary>
/// Delegate for when the loading animation is done
/// </summary>
public delegate void LogoAnimationComplete();

/// <summary>
/// Delegate for when the player is dead
/// </summary>
public delegate void PlayerIsDead();

/// <summary>
/// Delegate for when the media manager and all services change languages
/// </summary>
public delegate void ChangeLanguage();

/// <summary>
/// Delegres for when the loading transition from nexto prev screen is done
/// </summary>
public delegate void PositiveTransitionDone();

/// <summary>
/// Delegate for when the loading transition from prev to next screen is done
/// </summary>
public delegate void NegativeTransitionDone();


/// <summary>
/// The loader and animation methods take graphicForLoad as a string, so a value here would reach
/// them as text, and ToString gives the member name exactly as spelled.
/// </summary>
public enum LoadingGraphics
{
    LoadingPrefab,
    LoadingPrefabTest
}

/// <summary>
/// If these values are turned into scene names with ToString, each member must be spelled exactly
/// like its scene, since ILoader.LoadNewScene takes a string.
/// </summary>
public enum SceneNames
{
    TitleScreen,
    MainScene,
    EmptyScene,
    Level1,
    Level0,
    Garage
}

/// <summary>
/// SUCCESS is the zero value, so a LoadMessages that was never assigned reads as success.
/// </summary>
public enum LoadMessages
{
    SUCCESS,
    ERROR
}

/// <summary>
/// Same two members as LoadMessages but a separate type; one cannot be passed where the other is
/// expected without a cast.
/// </summary>
public enum LanguageMessages
{
    SUCCESS,
    ERROR
}

/// <summary>
/// Default is the zero value, so an unset LoadingDirection field means Default.
/// </summary>
public enum LoadingDirection
{
    Default,
    LeftToRight,
    RightToLeft,
    BottomToTop,
    TopToBottom
}

public enum ScaleType
{
    Horizontal,
    Vertical,
    Both
}

/// <summary>
/// Only the four corners are offered; there is no centre or edge alignment.
/// </summary>
public enum AlignPosition
{
    TopLeft,
    TopRight,
    BottomLeft,
    BottomRight
}

/// <summary>
/// EN is the zero value, so an unset SuportedLanguages field means English; ToString of each member
/// gives the uppercase two-letter code.
/// </summary>
public enum SuportedLanguages
{
    EN, //english
    FR, //french
    ES, //spanish
    DE, //german
    IT, //italian
    RU,  //russian   
    JA, //japanese
    KO, //korean
    ZH, //chinese        
}
