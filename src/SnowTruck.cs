/*
 * A Car that also drives snow particle effects from speed. Start finds the Snow Particle object
 * and its Snow1 and Snow2 children and sets their emission to 0. Each Move first runs the car
 * logic, then scales emission by the speed ratio and turns it off while reversing.
 */
using UnityEngine;

public class SnowTruck : Car {

    private GameObject animationHolder;
    private bool startAnimation;
    private ParticleSystem[] snowAnimations = new ParticleSystem[3];
    private int[] maxValue = { 0, 20, 200 };

    // Use this for initialization
    public override void Start()
    {
        base.Start();
        animationHolder = GameObject.Find("Snow Particle");

        // The loop starts at 1, so it fills entries 1 and 2 and uses maxValue 20 and 200 for them.
        for (int i = 1; i < snowAnimations.Length; i ++)
        {
            snowAnimations[i] = animationHolder.transform.FindChild("Snow" + i).GetComponent<ParticleSystem>();
            snowAnimations[i].emissionRate = 0;
        }

        
        startAnimation = true;


    }

    public override void Move(UserInput input)
    {
        // Runs first, so currentSpeed and accelerationPercent are current before the emission is
        // computed.
        base.Move(input);
        if (startAnimation)
        {
            for (int i = 1; i < snowAnimations.Length; i++)
            {
                // Example: at half of maxSpeed, Snow1 emits 10 and Snow2 emits 100 particles per
                // second.
                snowAnimations[i].emissionRate = (currentSpeed / maxSpeed) * maxValue[i];
                if (accelerationPercent < 0)
                {
                    snowAnimations[i].emissionRate = 0;
                    Debug.Log("EmissionRate tre sa fie 0");
                }
            }
        }       
    }
}
