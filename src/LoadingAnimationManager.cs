/*
 * Runs a two-step screen cover. LoadPrefab or StartInterfaceTransition spawns a loading graphic
 * just past one screen edge and slides it to the popup camera's height, raising
 * onPositiveTransitionDone when it arrives. The caller then calls ContinueInterfaceTransition,
 * which slides the graphic on in the same direction off the far side, raises
 * onNegativeTransitionDone and destroys it. Both steps share dir, tween, loadingPrefab and the
 * half-size fields, so the second step needs the first to have run and acts only on the latest
 * graphic.
 */
using UnityEngine;

public class LoadingAnimationManager : MonoBehaviour, ILoadingAnimation
{
    public event PositiveTransitionDone onPositiveTransitionDone;

    public event NegativeTransitionDone onNegativeTransitionDone;

    public void TriggerPositiveTransitionDoneEvent ()
    {
        if (onPositiveTransitionDone != null)
        {
            onPositiveTransitionDone();
        }
    }

    public void TriggerNegativeTransitionDoneEvent ()
    {
        if (onNegativeTransitionDone != null)
        {
            onNegativeTransitionDone();
        }
    }

    ITweenAnimation tween;
    GameObject loadingPrefab;
    LoadingDirection dir;

    float timeForTween = 0.5f;
    float textureDimensionX;
    float textureDimensionY;

    public void LoadPrefab (string graphicForLoad, LoadingDirection direction)
    {
        // Default is resolved through GameManager's defaultDirection, so both switches see the
        // game's chosen direction.
        if (direction == LoadingDirection.Default)
        {
            dir = Singleton<GameManager>.Instance.defaultDirection;
        }
        else
        {
            dir = direction;
        }

        tween = Singleton<GameManager>.Instance.GetTweenAnimationManager ();
        // Loads the prefab named graphicForLoad from the Resources Loading folder; it needs a
        // LoadingBackground child with a SpriteRenderer, whose size sets the slide distances.
        loadingPrefab = Instantiate (Resources.Load ("Loading/" + graphicForLoad)) as GameObject;
        SpriteRenderer loadingSprite = loadingPrefab.transform.FindChild ("LoadingBackground").GetComponent<SpriteRenderer> ();
        // Half the background's bounds size times the prefab's local scale; the start offset uses
        // one half-size and the exit move uses two.
        textureDimensionX = loadingSprite.bounds.size.x / 2 * loadingPrefab.transform.localScale.x;
        textureDimensionY = loadingSprite.bounds.size.y / 2 * loadingPrefab.transform.localScale.y;

        switch ( dir )
        {
            case LoadingDirection.BottomToTop:
                // Each case maps the centre of the entry edge to world space through the popup
                // camera, then pushes the graphic one half-size outward, beyond that edge.
                loadingPrefab.transform.position = GeneralFunctions.ScreenToWorld (new Vector2 (Screen.width / 2, 0), CameraManager.popupCamera);
                loadingPrefab.transform.position = new Vector3 (loadingPrefab.transform.position.x, loadingPrefab.transform.position.y - textureDimensionY, loadingPrefab.transform.position.z);
                break;
            case LoadingDirection.TopToBottom:
                loadingPrefab.transform.position = GeneralFunctions.ScreenToWorld (new Vector2 (Screen.width / 2, Screen.height), CameraManager.popupCamera);
                loadingPrefab.transform.position = new Vector3 (loadingPrefab.transform.position.x, loadingPrefab.transform.position.y + textureDimensionY, loadingPrefab.transform.position.z);
                break;
            case LoadingDirection.LeftToRight:
                loadingPrefab.transform.position = GeneralFunctions.ScreenToWorld (new Vector2 (0, Screen.height / 2), CameraManager.popupCamera);
                loadingPrefab.transform.position = new Vector3 (loadingPrefab.transform.position.x - textureDimensionX, loadingPrefab.transform.position.y, loadingPrefab.transform.position.z);
                break;
            case LoadingDirection.RightToLeft:
                loadingPrefab.transform.position = GeneralFunctions.ScreenToWorld (new Vector2 (Screen.width, Screen.height / 2), CameraManager.popupCamera);
                loadingPrefab.transform.position = new Vector3 (loadingPrefab.transform.position.x + textureDimensionX, loadingPrefab.transform.position.y, loadingPrefab.transform.position.z);
                break;
        }

        // Slides to x 0 and the popup camera's y over timeForTween seconds; the method name
        // MakePositiveTransition and this object are handed to the tween for its end.
        tween.MakeTween (MoveTween.MoveTo, loadingPrefab, 0, CameraManager.popupCamera.transform.position.y, 0, timeForTween, iTween.EaseType.linear, false, "MakePositiveTransition", this.gameObject, 0, string.Empty);
    }

    public void StartInterfaceTransition (string graphicForLoad, LoadingDirection direction)
    {
        LoadPrefab (graphicForLoad, direction);
    }

    void GetFinalPositionTween ()
    {
        // Exit targets continue the entry direction by two half-sizes from the centre: BottomToTop
        // ends at the camera's y plus the full height, and LeftToRight ends at an x equal to the
        // full width.
        switch ( dir )
        {
            case LoadingDirection.BottomToTop:
                tween.MakeTween (MoveTween.MoveTo, loadingPrefab, 0, CameraManager.popupCamera.transform.position.y + textureDimensionY * 2, 0, timeForTween, iTween.EaseType.linear, false, "MakeNegativeTransition", this.gameObject, 0, string.Empty);
                break;
            case LoadingDirection.TopToBottom:
                tween.MakeTween (MoveTween.MoveTo, loadingPrefab, 0, CameraManager.popupCamera.transform.position.y - textureDimensionY * 2, 0, timeForTween, iTween.EaseType.linear, false, "MakeNegativeTransition", this.gameObject, 0, string.Empty);
                break;
            case LoadingDirection.LeftToRight:
                tween.MakeTween (MoveTween.MoveTo, loadingPrefab, textureDimensionX * 2, CameraManager.popupCamera.transform.position.y, 0, timeForTween, iTween.EaseType.linear, false, "MakeNegativeTransition", this.gameObject, 0, string.Empty);
                break;
            case LoadingDirection.RightToLeft:
                tween.MakeTween (MoveTween.MoveTo, loadingPrefab, -textureDimensionX * 2, CameraManager.popupCamera.transform.position.y, 0, timeForTween, iTween.EaseType.linear, false, "MakeNegativeTransition", this.gameObject, 0, string.Empty);
                break;
        }
    }


    public void ContinueInterfaceTransition ()
    {
        GetFinalPositionTween ();
    }

    void MakePositiveTransition ()
    {
        TriggerPositiveTransitionDoneEvent ();
    }

    void MakeNegativeTransition ()
    {
        // The event is raised before Destroy, so handlers still see the graphic; Destroy takes
        // effect at the end of the frame.
        TriggerNegativeTransitionDoneEvent ();
        Destroy (loadingPrefab);
    }
}
