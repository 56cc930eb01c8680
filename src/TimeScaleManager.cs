/*
 * This sets Unity's global Time.timeScale, which scales deltaTime everywhere, and the default
 * restores 1.
 */
using UnityEngine;

public class TimeScaleManager : ITimeScale
{
    public void SetTimeScale(float timeScale)
    {
        Time.timeScale = timeScale;
    }

    public void SetDefaultTimeScale()
    {
        Time.timeScale = 1f;
    }
}
