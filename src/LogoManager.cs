/*
 * Holds a static completion event that outlives any one instance, and a showLogo flag; OnGUI draws
 * nothing, and DestroyLogo removes only this component.
 */
using UnityEngine;

public class LogoManager : MonoBehaviour, ILogo
{
    public static event LogoAnimationComplete onLogoAnimationComplete;

    public void TriggerLogoAnimationCompleteEvent ()
    {
        if (onLogoAnimationComplete != null)
        {
            onLogoAnimationComplete();
        }
    }

    bool showLogo;

    public void ShowLogo ()
    {
        showLogo = true;
    }

    void OnGUI ()
    {
    }

    public void DestroyLogo ()
    {
        Destroy (this);
    }
}
