/*
 * Enums naming tween kinds for movement, scaling, rotation, fading and color, mostly in to/from
 * pairs.
 */
#region

using UnityEngine;

#endregion

public enum MoveTween
{
    MoveTo,
    ScaleTo,
    MoveFrom,
    ScaleFrom,
    RotateTo,
    RotateFrom,
    RotateBy
}

public enum FadeTween
{
    FadeTo,
    FadeFrom
}

public enum ColorTween
{
    ColorTo,
    ColorFrom
}
