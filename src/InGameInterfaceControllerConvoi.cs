/*
 * Extends the in-game HUD with a distance readout. Start gets the player's CarManager and shows
 * the allowed distance once, and Update refreshes the current distance each frame after the game
 * starts.
 */
using UnityEngine;

public class InGameInterfaceControllerConvoi : InGameInterfaceController
{
    TextMesh currentDistance;
    TextMesh distanceAllowed;

    IMultilanguage textManager;
    CarManager carManager;

    public override void Start()
    {
        base.Start();

        if (LevelManager.Instance.playerGo != null)
        {
            carManager = LevelManager.Instance.playerGo.GetComponent<CarManager>();
        }
        
        textManager = GameManager.Instance.GetTextmanager();
        currentDistance = GameObject.Find("Current Distance").GetComponent<TextMesh>();
        distanceAllowed = GameObject.Find("Distance Allowed").GetComponent<TextMesh>();
        distanceAllowed.text = "" + carManager.distanceAllowed;
        // The cast to int truncates the distance, so 12.9 shows as 12.
        currentDistance.text = " " + (int)(carManager.distance);

    }

    public override void Update()
    {
        base.Update();
        if (LevelManager.Instance.startGame)
        {
            currentDistance.text = " " + (int)(carManager.distance);
        }
    }
}
