/*
 * ShowVideo only sets a flag. OnGUI then draws a "Close video" button a quarter of the screen wide
 * and a tenth high in the top-right corner. Pressing it hides the button and raises
 * onVideoComplete if anyone subscribed.
 */
using System;
using UnityEngine;

public class VideoManager : MonoBehaviour, IVideo
{
    /// <summary>
    /// The field target puts NonSerialized on the event's backing delegate, so serialization skips
    /// it.
    /// </summary>
    [field: NonSerialized]
    public event VideoComplete onVideoComplete;

    private bool startVideo;

    public void TriggerVideoCompleteEvent()
    {
        if (onVideoComplete != null)
        {
            onVideoComplete();
        }
    }

    public void ShowVideo()
    {
        startVideo = true;
    }

    public void DestroyVideo()
    {
        // Destroy(this) removes only this component, not its GameObject.
        Destroy(this);
    }

    void OnGUI()
    {
        if (startVideo)
        {
            if (GUI.Button(new Rect(Screen.width - Screen.width / 4, 0, Screen.width / 4, Screen.height / 10), "Close video"))
            {
                startVideo = false;
                TriggerVideoCompleteEvent();
            }
        }
    }
}
