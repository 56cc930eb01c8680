/*
 * Three overloads start a tween of color, alpha or position on an object, each naming a method to
 * call when it ends; GenericPopup uses the move form to slide popups and chain EnablePopup and
 * DestroyPopup.
 */
using UnityEngine;

public interface ITweenAnimation
{
	void MakeTween(Color customColor, ColorTween tweenType, GameObject objToTween = null, float customTime = 1, string easeType = "linear", string OnCompleteMethod = "OnCompleteColorTween", string name = "");
	void MakeTween(FadeTween tweenType, GameObject objToTween, float customAlpha = 1f, float customTime = 1, iTween.EaseType easeType = iTween.EaseType.linear, string OnCompleteMethod = "OnCompleteTween", GameObject onCompleteTarget = null, float customTweenDelay = 0, string customTweenName = "");
	void MakeTween(MoveTween tweenType, GameObject objToTween, float customX = 1f, float customY = 1f, float customZ = 1f, float customTime = 1, iTween.EaseType easeType = iTween.EaseType.linear, bool isLocal = false, string OnCompleteMethod = "OnCompleteTween", GameObject onCompleteTarget = null, float customTweenDelay = 0, string customTweenName = "");
}
