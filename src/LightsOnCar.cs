/*
 * On each frame, switches the object named Stop on or off to match the car's brake flag, and the
 * reversing-light object to match isReverse.
 */
using UnityEngine;

public class LightsOnCar : MonoBehaviour {


    GameObject brakeOn;
    GameObject reverseOn;

    Car car;


    void Start()
    {
        car = Singleton<LevelManager>.Instance.carController;
        brakeOn = GameObject.Find("Stop");
        reverseOn = GameObject.Find("Marsalier").gameObject;
    }

    void Update()
    {
        ChangeLightsStatus();
    }

    private void ChangeLightsStatus()
    {
        if (!car.brake)
        {
            brakeOn.SetActive(false);
        }
        else
        {
            brakeOn.SetActive(true);
        }
        if (!car.isReverse)
        {
            reverseOn.SetActive(false);
        }
        else
        {
            reverseOn.SetActive(true);
        }
    }
}   
