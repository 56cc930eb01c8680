/*
 * Turns the player's input into the acceleration and steering values that CarController applies to
 * the wheels, and sets engine audio from speed. InitializeCar must run before the engine audio is
 * touched: it copies tuning values from EngineProperties into the inherited fields and registers
 * the sounds, and Move skips audio until then. Move asks the game status which control scheme is
 * active, reads either the slider and steering wheel controllers or the UserInput flags, and
 * writes accelerationPercent and currentSteerAngle. It then calls base.Move, so UpdatePhysics
 * works from the values just set.
 */
using UnityEngine;

public class Car : CarController
{
    /// <summary>
    /// Steering position: -1 to 1 in the arrow-key scheme, or the steering wheel controller's raw
    /// rotation in the other scheme; Move multiplies it by maxSteerAngle.
    /// </summary>
    private float intermediarySteer = 0;
    private float intermediaryAcceleration = 0;
    private float accelerationCorrection = 5f;

    private SpecialSounds carEngine;
    private SpecialSounds ambulance;
    private ISound soundManager;
    private bool carInitialized;
    private float fxVolume;


    private SteeringWheelController steeringWheelController;
    private SliderController sliderController;
    private bool isSteeringWheel;
    /// <summary>
    /// True while the current input asks for reverse; LightsOnCar reads it to switch the reversing
    /// light.
    /// </summary>
    internal bool isReverse;

    public override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Copies every tuning value the base controller needs, so UpdatePhysics should not run before
    /// this call. Sound registration goes through the GameManager's sound manager.
    /// </summary>
    public void InitializeCar(EngineProperties _truck)
    {
        enginePower = _truck.enginePower;
        maxSteerAngle = _truck.maxSteerAngle;
        accelerationSpeed = _truck.accelerationSpeed;
        steerSpeed = _truck.steerSpeed;
        maxSpeed = _truck.maxSpeed;
        brakePower =_truck.brakePower;

        // Audio Variables
        soundManager = Singleton<GameManager>.Instance.GetSoundManager();
        carEngine = new SpecialSounds(_truck.engineSound);

        ambulance = new SpecialSounds(_truck.ambulance);

        soundManager.AddSpecialSound(carEngine, true);

        // Only car indices 8 and 9 register the second special sound. Other cars still create the
        // wrapper, but it is never added.
        if (Singleton<LevelManager>.Instance.currentCar == 8 || Singleton<LevelManager>.Instance.currentCar == 9)
        {
            soundManager.AddSpecialSound(ambulance, true);
        }

        // The effects volume is read once and stored, so later changes in the sound manager do not
        // reach Move's volume formula.
        fxVolume = soundManager.GetFxVolume();

        // Unlocks the audio update in Move. Before this line, carEngine is null.
        carInitialized = true;
    }

    public void SetControll(SteeringWheelController _steeringWheelController, SliderController _sliderController)
    {
        steeringWheelController = _steeringWheelController;
        sliderController = _sliderController;
    }

    public override void Move(UserInput input)
    {
        // True selects the slider and steering wheel controllers; false selects the UserInput
        // arrow flags.
        var useSteeringWheel = Singleton<GameManager>.Instance.GetGameStatus().GetCurrentControl();

        if (sliderController != null && useSteeringWheel)
        {
            // Inputs between -0.1 and 0.1 count as released. Forward input first drops any
            // negative value to 0, then ramps by accelerationSpeed per call up to the slider
            // value. Example: accelerationSpeed 0.05 and slider 0.3 reach 0.3 on the sixth call.
            // If the slider is lowered, the value is cut to the slider at once.
            if (sliderController.acceleration > 0.1f)
            {
                isReverse = false;
                if (accelerationPercent < 0)
                {
                    accelerationPercent = 0;
                }
                accelerationPercent += accelerationSpeed;
                if (accelerationPercent > sliderController.acceleration)
                {
                    accelerationPercent = sliderController.acceleration;
                }
            }
            else
            {
                // Mirrors the forward case: the value is clamped to no more than 0, then decreases
                // toward the negative slider value without passing it.
                if (sliderController.acceleration < -0.1f)
                {
                    isReverse = true;
                    if (accelerationPercent > 0)
                    {
                        accelerationPercent = 0;
                    }
                    accelerationPercent -= accelerationSpeed;
                    if (accelerationPercent < sliderController.acceleration)
                    {
                        accelerationPercent = sliderController.acceleration;
                    }
                }
                else
                {
                    accelerationPercent = 0;
                    isReverse = false;
                }
            }
        }
        // In this scheme steering is taken directly, with no ramp and no clamp to -1..1.
        if (steeringWheelController != null && useSteeringWheel)
        {
            intermediarySteer = steeringWheelController.steerWheelRotation;
        }
        
        if (!useSteeringWheel)
        {
            ////////////////////////////
            /// PLAYER INPUT HANDLING //
            ////////////////////////////

            // For Acceleration
            if (input.up)
            {
                // Resetting a negative value to 0 before ramping lets the car switch from reverse
                // to forward without counting up through the negative range. The ramp stops at 1.
                isReverse = false;
                if (accelerationPercent < 0)
                {
                    accelerationPercent = 0;
                }
                accelerationPercent += accelerationSpeed;
                if (accelerationPercent > 1 )
                {
                    accelerationPercent = 1;
                }
            }
            else
            {
                if (input.down)
                {
                    isReverse = true;
                    if (accelerationPercent > 0)
                    {
                        accelerationPercent = 0;
                    }
                    accelerationPercent -= accelerationSpeed;
                    if (accelerationPercent < -1)
                    {
                        accelerationPercent = -1;
                    }
                }
                else
                {
                    accelerationPercent = 0;
                    isReverse = false;
                }
            }

            // For Steering
            if (input.right)
            {
                intermediarySteer += steerSpeed;
                if (intermediarySteer > 1)
                {
                    intermediarySteer = 1;
                }
            }
            else
            {
                if (input.left)
                {
                    intermediarySteer -= steerSpeed;
                    if (intermediarySteer < -1)
                    {
                        intermediarySteer = -1;
                    }
                }
                else
                {
                    // With no left or right key held, steering returns toward center by steerSpeed
                    // per call and snaps to 0 once it is within one step. Example: steerSpeed 0.1
                    // from 0.25 gives 0.15, then 0.05, then 0.
                    if (intermediarySteer > steerSpeed)
                    {
                        intermediarySteer -= steerSpeed;
                    }
                    else
                    {
                        if (intermediarySteer < -steerSpeed)
                        {
                            intermediarySteer += steerSpeed;
                        }
                        else
                        {
                            intermediarySteer = 0;
                        }
                    }
                }
            }
        }
             
        // Example: intermediarySteer 0.5 and maxSteerAngle 30 give a 15 degree wheel angle.
        currentSteerAngle = intermediarySteer * maxSteerAngle;

        if (carInitialized)
        {
            // Volume is half the effects volume at rest and rises with the speed ratio. With
            // fxVolume 1, half of maxSpeed gives 0.5 + 0.25 = 0.75, and maxSpeed gives 1. Pitch
            // goes from 0.8 at rest to 1.05 at maxSpeed. Both keep rising if currentSpeed goes
            // past maxSpeed.
            carEngine.audioSource.volume = ((fxVolume / 2) + ((currentSpeed / maxSpeed) / 2) * fxVolume);
            carEngine.audioSource.pitch = 0.8f + ((currentSpeed / maxSpeed) / 4);  
        }

        // Must come last, so that the physics step sees this call's acceleration and steering.
        base.Move(input);
    }    

    /// <summary>
    /// Each check is needed because InitializeCar may never have run, which leaves the sound
    /// wrappers null.
    /// </summary>
    void OnDestroy()
    {
        if (carEngine != null)
        {
            GameObject.Destroy(carEngine.audioSource);
        }
        if (ambulance != null)
        {
            GameObject.Destroy(ambulance.audioSource);
        }
    }

}
