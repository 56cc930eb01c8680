/*
 * Contracts for the game's service components: cloud saving, cursor, input, loading and its
 * transition animation, logo, player, sound, time scale, video, leaderboard, timer and sharing.
 * Most pair an event with a public Trigger...Event method, because C# lets only the declaring
 * class raise an event; other scripts fire it through the method and listeners subscribe to the
 * event without knowing the concrete class. Player control runs through IPlayerInput.GetInput,
 * whose UserInput result is the argument IPlayer.Move takes.
 */
#region

using System;
using UnityEngine;

using System.Security.Cryptography;


#endregion

/************** INTERFACES **************/

#region ICloudSave

/// <summary>
/// Interface for cloud saving. Should be implemented by the FYBER saver and the web saver for iOS
/// </summary>
/// <typeparam name="T">Type of the data to save and load</typeparam>
public interface ICloudSave<T>
{
    /// <summary>
    /// Fired through TriggerCloudLoadingDoneEvent; the LoadMessages argument reports SUCCESS or
    /// ERROR for a cloud load.
    /// </summary>
    event CloudLoadingDone onCloudLoadingDone;
    void TriggerCloudLoadingDoneEvent(LoadMessages errorMessage);

    void CloudSave(T dataToSave);
    /// <summary>
    /// CloudLoad returns T directly with no error output, so a failure must show up in the returned
    /// value, an exception, or the onCloudLoadingDone event.
    /// </summary>
    T CloudLoad();
}

#endregion

#region ICursor

/// <summary>
/// Interface for Custom Mouse cursor to allow changing to different cusors
/// </summary>
public interface ICursor
{
    void SetDefaultCursor();
    void SetHoverCursor();
}

#endregion

#region IInput

/// <summary>
/// Interface for the inputManager system. Takes data from the UserInput and anything else handling the player input (except the PlayerInput script) and sends it to the player script 
/// </summary>
public interface IInput
{
    /// <summary>
    /// Listeners subscribe to these eight events; the matching Trigger methods below raise them, in
    /// the same order.
    /// </summary>
    event ButtonDown onButtonDown;
    event ButtonUp onButtonUp;
    event ButtonHover onButtonHover;
    event ButtonPressed onButtonPressed;
    event ScreenTouch onScreenTouch;
    event ScreenTouchEnded onScreenTouchEnded;
    /// <summary>
    /// The event is named onScreenMoved though its type is ScreenTouchMoved; it hands over both a
    /// position and a GameObject, unlike onScreenTouch and onScreenTouchEnded, which carry only a
    /// position.
    /// </summary>
    event ScreenTouchMoved onScreenMoved;
    event BackButtonPressed onBackButtonPressed;

    void TriggerButtonDownEvent(GameObject button);
    void TriggerButtonUpEvent(GameObject button);
    void TriggerButtonHoverEvent(GameObject button);
    /// <summary>
    /// Pressed differs from Down and Up by also passing a screen position with the button.
    /// </summary>
    void TriggerButtonPressedEvent(GameObject button, Vector2 position);
    void TriggerScreenTouchEvent(Vector2 position);
    void TriggerScreenTouchEndedEvent(Vector2 position);
    void TriggerScreenMovedEvent(Vector2 position, GameObject button);
    void TriggerBackButtonPressedEvent();
    /// <summary>
    /// SetCamera has no matching event; it hands the input implementation a Camera, for example
    /// when a scene change brings a new one.
    /// </summary>
    void SetCamera(Camera currentCamera);
}

#endregion

#region ILoader

/// <summary>
/// Interfece for the Loader system. The loader script implementing this interface is solely there for allowing to load new interfaces and scenes with a transition.
/// </summary>
public interface ILoader
{
    event MiddleTransitionReached onMiddleTransitionReached; //Trigger when done loading the new scene
    event InterfaceWasLoaded onInterfaceWasLoaded; //Trigger after the new interface is loaded
    event PopupWasClosed onPopupWasClosed; //Trigger afther a popup is closed

    void TriggerMiddleTransitionReachedEvent();
    void TriggerInterfaceWasLoadedEvent(string currentInterface);
    void TriggerPopupWasClosedEvent(GameObject parent);

    /// <summary>
    /// Loads a new interface. If you pass the master interface as parameter it closes the master and keeps all other open interfaces working
    /// </summary>
    /// <param name="interfaceName">Interface prefab name</param>
    /// <param name="_interfaceToDestroy">Interface to close on the way. Never pass the HUD</param>
    /// <param name="autotransition">Weather or not this transition is automatic (without any user input) or not </param>
    /// <param name="direction">In wich direction is the effetc ? ie to the right, left, top... for more details look at the enum LoadingDirection</param>

    void LoadNewInterface(string interfaceName, GameObject _interfaceToDestroy, bool autotransition,
        LoadingDirection direction, string graphicForLoad);

    /// <summary>
    /// Loads a new scene
    /// </summary>
    /// <param name="sceneName">Name of the new scene to load</param>
    /// <param name="autoTransition">Weather or not this transition is automatic (without any user input) or not </param>
    /// <param name="direction">In wich direction is the effetc ? ie to the right, left, top... for more details look at the enum LoadingDirection</param>
    void LoadNewScene(string sceneName, bool autoTransition, LoadingDirection direction, string graphicForLoad);

    /// <summary>
    /// Loads a scene and an interface in that scene
    /// </summary>
    /// <param name="sceneName">Name of the new scene to load</param>
    /// <param name="interfaceName">Interface prefab name of the interface on that new scene you'll load</param>
    /// <param name="autotransition">Weather or not this transition is automatic (without any user input) or not </param>
    /// <param name="direction">In wich direction is the effetc ? ie to the right, left, top... for more details look at the enum LoadingDirection</param>
    void LoadInterfaceInNewScene(string sceneName, string interfaceName, bool autotransition,
        LoadingDirection direction, string graphicForLoad);

    /// <summary>
    /// Loads a new popup
    /// </summary>
    void LoadPopup(string popupName, GameObject parent);
}

#endregion

#region ILoadingAnimation

/// <summary>
/// Interfece for the LoadingAnimation system. The ILoadingAnimation script implementing this interface is solely there for allowing to animate the transition between current and next scenes/interfaces/popups.
/// </summary>
public interface ILoadingAnimation
{
    /// <summary>
    /// Separate done events for the two transition directions; a listener that must react to either
    /// has to subscribe to both.
    /// </summary>
    event PositiveTransitionDone onPositiveTransitionDone;
    event NegativeTransitionDone onNegativeTransitionDone;

    void TriggerPositiveTransitionDoneEvent();
    void TriggerNegativeTransitionDoneEvent();


    /// <summary>
    /// Takes the same graphicForLoad string and LoadingDirection as the ILoader load methods, so a
    /// loader can pass its own arguments straight through.
    /// </summary>
    void StartInterfaceTransition(string graphicForLoad, LoadingDirection direction);
    void ContinueInterfaceTransition();
}

#endregion

#region ILogo

/// <summary>
/// Interfecew for the Logo script system. the script implementing this Interface take care of fading in and out the Logo
/// </summary>
public interface ILogo
{
    void TriggerLogoAnimationCompleteEvent();
    void ShowLogo();
    void DestroyLogo();
}

#endregion

#region IPlayer

public interface IPlayer
{
    /// <summary>
    /// Raised through TriggerPlayerIsDeadEvent, so other systems can react to the player's death
    /// without holding a reference to it.
    /// </summary>
    event PlayerIsDead onPlayerIsDead;
    void TriggerPlayerIsDeadEvent();

    /// <summary>
    /// Accepts the UserInput that IPlayerInput.GetInput returns, so the two chain as
    /// player.Move(playerInput.GetInput()).
    /// </summary>
    void Move(UserInput input);
}

#endregion

#region IPlayerInput

/// <summary>
/// Interface for the playerInput system. The script using this interface takes the data from the virtual controls and transform it in usable data for moving the player
/// </summary>
public interface IPlayerInput
{
    /// <summary>
    /// Both events pass a Keys value naming the arrow control that changed state.
    /// </summary>
    event ScreenControllPressed onScreenControllPressed;
    event ScreenControllPressed onScreenControllReleased;
    void TriggerScreenControllPressedEvent(Keys key);
    void TriggerScreenControllReleasedEvent(Keys key);
    UserInput GetInput();
}

#endregion

#region ISound

/// <summary>
/// Interface for the soundManager system your script taking care of playing sounds should use this interface
/// </summary>
public interface ISound
{
    /// <summary>
    /// Takes the camera GameObject, starting fx and music volumes and the AllSounds collection
    /// together, so an implementation can set all its state in one call.
    /// </summary>
    void InitializeSoundManager(GameObject _cameraRef, float _fxVolume, float _musicVolume, AllSounds _allSounds);

    /// <summary>
    /// Volume and on/off are kept apart: the Set...Volume methods change level, the Set...Status
    /// methods switch a channel on or off, and each has a matching getter.
    /// </summary>
    void SetMusicVolume(float adjustPercent);
    void SetFxVolume(float adjustPercent);
    void SetFxStatus(bool _fxOn);
    void SetMusicStatus(bool _musicOn);

    float GetMusicVolume();
    float GetFxVolume();
    bool GetFxStatus();
    bool GetMusicStatus();

/// <summary>
/// Toggles game sounds on/off
/// </summary>
    void ChangeFxState();

/// <summary>
/// Toggles music on/off
/// </summary>
    void ChangeMusicState();

    /// <summary>
    /// Default arguments come from the type used at the call site, so calls through ISound use
    /// these defaults even if the implementing class declares others: loop sounds fade in and loop,
    /// fx sounds play once, special sounds loop.
    /// </summary>
    void AddLoopSound(SoundNames sound, bool _fadeIn = true, bool loop = true);
    void AddFxSound(SoundNames _sound, bool loop = false);
    /// <summary>
    /// Takes a SpecialSounds value rather than SoundNames, so special sounds form their own set
    /// with their own StopSpecialSounds call.
    /// </summary>
    void AddSpecialSound(SpecialSounds sound, bool loop = true);
    /// <summary>
    /// Stops come in several scopes, all, fx, music or special, and only StopSoundsWithFade names a
    /// fade; DestroyAllSounds is declared apart from all of them.
    /// </summary>
    void StopSoundsWithFade();
    void StopAllSounds();
    void StopFxSounds();
    void StopMusic();
    void StopSpecialSounds();
    void DestroyAllSounds();
}

#endregion

#region ITimeScale

/// <summary>
/// Interface for the timeScaleManager system. Your script handling the player time scale (like bonus effects)
/// should use this interface
/// </summary>
public interface ITimeScale
{
    /// <summary>
    /// SetTimeScale takes any float; SetDefaultTimeScale takes none, so the normal speed it returns
    /// to is fixed by the implementation.
    /// </summary>
    void SetTimeScale(float timeScale);
    void SetDefaultTimeScale();
}

#endregion

#region IVideo

/// <summary>
/// Interfecew for the Video script system. The script implementing this Interface take care of playing, pausing and stoping video.
/// </summary>
public interface IVideo
{
    /// <summary>
    /// Unlike ILogo, this interface declares its completion event, so listeners can subscribe to
    /// onVideoComplete through IVideo itself.
    /// </summary>
    event VideoComplete onVideoComplete;

    void TriggerVideoCompleteEvent();
    void ShowVideo();
    void DestroyVideo();
}

#endregion

#region ILeaderboard

/// <summary>
/// Interface for the leaderboard system.
/// </summary>
public interface ILeaderboard
{
    /// <summary>
    /// Submit the final score to the leaderboard
    /// </summary>
    /// <param name="score">Score you want to submit</param>
    void SubmitScore(long score);

    /// <summary>
    /// Show Game center leaderboard
    /// </summary>
    void ShowLeaderboard();
}

#endregion

#region ITimer

/// <summary>
/// Interface for the timer system.
/// </summary>
public interface ITimer
{
    /// <summary>
    /// true = positive, false = negative
    /// </summary>
    /// <param name="positive">Your choice</param>
    void SetPositiveOrNegativeCounter(bool positive = true);

    /// <summary>
    /// Update time with value
    /// </summary>
    void UpdateTime(float value);

    /// <summary>
    /// resets the time at 0, while not stoping the timer
    /// </summary>
    void ResetTimer();

    /// <summary>
    /// Starts the timer
    /// </summary>
    void StartTimer(float currentTime);

    /// <summary>
    /// Pauses the timer
    /// </summary>
    void PauseTimer();

    /// <summary>
    /// Resumes the timer
    /// </summary>
    void ResumeTimer();

    /// <summary>
    /// Stops the timer
    /// </summary>
    void StopTimer();

    /// <summary>
    /// GetFloatTime returns the raw time as a float and GetFormatedTime renders seconds as text.
    /// </summary>
    float GetFloatTime();
    /// <summary>
    /// The -1 default lies outside real elapsed times, so an implementation can tell a call made
    /// without an argument from one formatting 0 seconds.
    /// </summary>
    string GetFormatedTime(float timeInSeconds = -1);
}
#endregion

#region ITwitter

/// <summary>
/// Interface for the twitter sharing system.
/// </summary>
public interface ITwitter
{
    /// <summary>
    /// Posts a message to Twitter, based on contents and a link.
    /// </summary>
    /// <param name="description">The text that will be placed in the quote</param>
    /// <param name="link">Any link</param>
    void PostMessage(string description, string link);

    /// <summary>
    /// Follows a user on Twitter
    /// </summary>
    /// <param name="userName">Twitter user name, found in URL such as http://twitter.com/@userName</param>
    void FollowUser(string userName);
}

#endregion
