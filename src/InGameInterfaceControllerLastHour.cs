/*
 * Extends the in-game HUD with two package counters, rewritten every frame after the base update
 * from the level's parking total and its count of done parkings.
 */
using UnityEngine;

public class InGameInterfaceControllerLastHour : InGameInterfaceController
{
    TextMesh packages;
    TextMesh packagesDone;

    public override void Start()
    {
        base.Start();
        packages = GameObject.Find("Packages").GetComponent<TextMesh>();
        packagesDone = GameObject.Find("PackagesDynamic").GetComponent<TextMesh>();
    }

    public override void Update()
    {
        base.Update();

        packages.text = "" + LevelManager.Instance.checkParking.nrOfParkings;
        packagesDone.text = "" + LevelManager.Instance.doneParkings;
    }
}
