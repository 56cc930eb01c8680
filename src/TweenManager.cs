/*
 * This builds iTween argument Hashtables for three kinds of tween: colour, fade, and
 * move/scale/rotate. Each is sent to the iTween call picked by its enum. Every tween sets
 * ignoretimescale, so it still plays when TimeScaleManager sets Time.timeScale to 0. An unknown
 * enum value logs an error; colour and move tweens then fall back to ColorTo or MoveTo, while a
 * fade does nothing. Callbacks name a method by string, which iTween calls on the oncompletetarget
 * when the tween ends.
 */
using UnityEngine;
using System.Collections;

public class TweenManager : ITweenAnimation
{
    public void MakeTween(Color customColor, ColorTween tweenType, GameObject objToTween = null, float customTime = 1, string easeType = "linear", string OnCompleteMethod = "OnCompleteColorTween", string name = "")
    {
        Hashtable tweenData = new Hashtable();
        tweenData.Add("color", customColor);
        tweenData.Add("time", customTime);
        // Colour tweens always wait a fixed 0.05 seconds, while the other overloads take a delay
        // argument.
        tweenData.Add("delay", 0.05f);
        tweenData.Add("ignoretimescale", true);
        // Here the ease type is given as a string, while the other overloads pass the
        // iTween.EaseType enum.
        tweenData.Add("easetype", easeType);
        tweenData.Add("oncomplete", OnCompleteMethod);
        tweenData.Add("oncompletetarget", objToTween);
        // With a name, iTween can find this tween again by name later, and an empty name is the
        // default.
        tweenData.Add("name", name);

        switch (tweenType)
        {
            case ColorTween.ColorTo:
                iTween.ColorTo(objToTween, tweenData);
                break;
            case ColorTween.ColorFrom:
                iTween.ColorFrom(objToTween, tweenData);
                break;
            default:
                iTween.ColorTo(objToTween, tweenData);
                Debug.LogError("tweenType " + tweenType.ToString() + " does not exist");
                break;
        }
    }

    public void MakeTween(FadeTween tweenType, GameObject objToTween, float customAlpha = 1f, float customTime = 1, iTween.EaseType easeType = iTween.EaseType.linear, string OnCompleteMethod = "OnCompleteTween", GameObject onCompleteTarget = null, float customTweenDelay = 0, string customTweenName = "")
    {
        Hashtable tweenData = new Hashtable();
        tweenData.Add("alpha", customAlpha);
        tweenData.Add("time", customTime);
        tweenData.Add("ignoretimescale", true);
        tweenData.Add("delay", customTweenDelay);
        tweenData.Add("name", customTweenName);
        tweenData.Add("easetype", easeType);
        // The callback is only added when a target is given, so a fade without a target calls
        // nothing and OnCompleteMethod is ignored.
        if (onCompleteTarget != null)
        {
            tweenData.Add("oncompletetarget", onCompleteTarget);
            tweenData.Add("oncomplete", OnCompleteMethod);
        }

        switch (tweenType)
        {
            case FadeTween.FadeTo:
                iTween.FadeTo(objToTween, tweenData);
                break;
            case FadeTween.FadeFrom:
                iTween.FadeFrom(objToTween, tweenData);
                break;
            default:
                Debug.LogError("tweenType " + tweenType.ToString() + " does not exist");
                break;
        }
    }

    /// <summary>
    /// The meaning of customX, customY and customZ depends on the case chosen: a position for Move,
    /// a scale for Scale, and a rotation for Rotate. The defaults of 1 apply to all three axes.
    /// </summary>
    public void MakeTween(MoveTween tweenType, GameObject objToTween, float customX = 1f, float customY = 1f, float customZ = 1f, float customTime = 1, iTween.EaseType easeType = iTween.EaseType.linear, bool isLocal = false, string OnCompleteMethod = "OnCompleteTween", GameObject onCompleteTarget = null, float customTweenDelay = 0, string customTweenName = "")
    {
        Hashtable tweenData = new Hashtable();
        tweenData.Add("x", customX);
        tweenData.Add("y", customY);
        tweenData.Add("z", customZ);
        tweenData.Add("time", customTime);
        tweenData.Add("ignoretimescale", true);
        tweenData.Add("delay", customTweenDelay);
        tweenData.Add("name", customTweenName);
        tweenData.Add("easetype", easeType);
        // islocal moves or rotates in the parent's space instead of world space.
        tweenData.Add("islocal", isLocal);
        tweenData.Add("oncomplete", OnCompleteMethod);
        // Without a target, the callback is sent to the tweened object itself.
        if (onCompleteTarget == null)
        {
            tweenData.Add("oncompletetarget", objToTween);
        }
        else
        {
            tweenData.Add("oncompletetarget", onCompleteTarget);
        }

        switch (tweenType)
        {
            case MoveTween.MoveTo:
                iTween.MoveTo(objToTween, tweenData);
                break;
            case MoveTween.ScaleTo:
                iTween.ScaleTo(objToTween, tweenData);
                break;
            case MoveTween.MoveFrom:
                iTween.MoveFrom(objToTween, tweenData);
                break;
            case MoveTween.ScaleFrom:
                iTween.ScaleFrom(objToTween, tweenData);
                break;
            case MoveTween.RotateTo:
                iTween.RotateTo(objToTween, tweenData);
                break;
            case MoveTween.RotateFrom:
                iTween.RotateFrom(objToTween, tweenData);
                break;
            case MoveTween.RotateBy:
                iTween.RotateBy(objToTween, tweenData);
                break;
            default:
                iTween.MoveTo(objToTween, tweenData);
                Debug.LogError("tweenType " + tweenType.ToString() + " does not exist");
                break;
        }
    }

    public void OnCompleteTween()
    {
        Debug.Log("Tween Complete");
    }

}
