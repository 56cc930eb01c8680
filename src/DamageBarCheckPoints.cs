/*
 * Shows progress as the bar's X scale, equal to the completed spot count divided by the total,
 * capped at 1. It listens to both parking events, so the final spot also fills the bar.
 */
using UnityEngine;

public class DamageBarCheckPoints : MonoBehaviour
{   
    private float totalScale;
    
    private int addScaleBar;

    private int totalNrOfParkings;

    private CheckParking checkParking;

    void Start ()
    {
        // A small starting width keeps the bar visible before any spot is completed.
        totalScale = 0.05f;

        checkParking = Singleton<LevelManager>.Instance.checkParking;

        if (checkParking != null)
        {
            if(Singleton<LevelManager>.Instance.isCheckPointsLevel)
            {
                // Checkpoint levels take their total from the level manager instead of the parking
                // component.
                totalNrOfParkings = Singleton<LevelManager>.Instance.nrOfTotalParkingCP;
            }
            else
            {
                 totalNrOfParkings = checkParking.nrOfParkings;
            }

            checkParking.onParkingComplete += UpdateStarsBar;
            checkParking.onLevelComplete += UpdateStarsBar;
        }

        gameObject.transform.localScale = new Vector3 (totalScale, 1.0f, 1.0f);
    }

    private void UpdateStarsBar (int currentParking)
    {
        addScaleBar = currentParking;

        Debug.Log("addScaleBar"+addScaleBar);

        // The float cast avoids integer division: 2 of 4 gives 0.5.
        totalScale = (float)addScaleBar / totalNrOfParkings;

        Debug.Log("totalScale"+totalScale);

        if (totalScale > 1) 
        {
            totalScale = 1.0f;
        } 

        gameObject.transform.localScale = new Vector3 (totalScale, 1.0f, 1.0f);
    }
}
