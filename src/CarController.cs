/*
 * Applies the accelerationPercent and currentSteerAngle set by subclasses to Unity WheelColliders,
 * keeps the wheel meshes lined up with their colliders, and spins the body during an ice skid.
 * Move calls UpdatePhysics, which measures speed, chooses between brake torque and motor torque,
 * and sets steer angles. FixedUpdate separately positions and spins each wheel mesh. Start sets up
 * the Rigidbody and starts a coroutine that waits for its dependencies before subscribing to the
 * ice-collision event, so ice hits are ignored until that coroutine ends.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Pairs a physics collider with the mesh that shows it. hasTraction wheels receive motor torque,
/// isFixed wheels never steer, and rotation accumulates the mesh's spin in degrees.
/// </summary>
[System.Serializable]
public class Wheel
{
    public WheelCollider collider;
    public Transform graphics;
    public bool hasTraction;
    public bool isFixed;

    internal float rotation;
}

public class CarController : MonoBehaviour
{
    /// <summary>
    /// Must hold at least one entry, because UpdatePhysics reads wheels[0] to decide braking.
    /// </summary>
    public Wheel[] wheels;

    public Transform centerOfMass;

    protected float enginePower;
    protected float maxSteerAngle;
    protected float maxSpeed;
    protected float brakePower;
    
    /// <summary>
    /// Velocity magnitude in world units per second, refreshed on each UpdatePhysics call.
    /// CarManager reads it to scale collision damage.
    /// </summary>
    internal float currentSpeed;
    protected float accelerationPercent;
    protected float accelerationSpeed;

    protected float currentSteerAngle;
    protected float steerSpeed;

    protected bool isSkid;
    internal bool brake;

    protected float angleSpeed;
    protected int posOrNeg = 1;


    GameObject inGameInterface;
    protected CarManager carManager;
    protected GameStatus gameStatus;

    public virtual void Start()
    {        
        // Uses the marker's localPosition, which is relative to its own parent. It therefore
        // matches the Rigidbody's local space only when the marker is a direct child of this
        // object.
        GetComponent<Rigidbody>().centerOfMass = new Vector3(centerOfMass.localPosition.x, centerOfMass.localPosition.y, centerOfMass.localPosition.z);
        GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;

        StartCoroutine(InitializareCarController());
    }

    /// <summary>
    /// Polls once per frame until the CarManager component, the InGameInterface object and the game
    /// status all exist, then subscribes to ice collisions. If one of them never appears, the
    /// coroutine keeps waiting and never subscribes.
    /// </summary>
    IEnumerator InitializareCarController()
    {
        carManager = gameObject.GetComponent<CarManager>();
        while (carManager == null)
        {
            carManager = gameObject.GetComponent<CarManager>();
            yield return null;
        }
        inGameInterface = GameObject.Find("InGameInterface");
        while (inGameInterface == null)
        {
            inGameInterface = GameObject.Find("InGameInterface");
            yield return null;
        }
        gameStatus = Singleton<GameManager>.Instance.GetGameStatus();
        while (gameStatus == null)
        {
            gameStatus = Singleton<GameManager>.Instance.GetGameStatus();
            yield return null;
        }

        carManager.onApplyIceCollision += ApplyIceEffect;
    }

    private void ApplyIceEffect()
    {        
        RotateCar();
    }
    /// <summary>
    /// Starts a 0.8 second spin whose rate scales with speed. Example: currentSpeed 10 with
    /// maxSpeed 20 gives 25 degrees per second, about 20 degrees in total. Steer angles of 0.1 or
    /// less, including straight ahead, spin the car in the negative direction.
    /// </summary>
    private void RotateCar()
    {
        isSkid = true;

        if (currentSteerAngle > 0.1)
        {
            posOrNeg = 1;
        }
        else
        {
            posOrNeg = -1;
        }
        angleSpeed = (currentSpeed * 50) / maxSpeed;
        Invoke("IsNotSkiding", 0.8f);
    }

    void IsNotSkiding()
    {
        isSkid = false;
    }
    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed step, so the skid rotation is in
    /// degrees per second.
    /// </summary>
    void FixedUpdate()
    {
        if (isSkid)
        {
            transform.Rotate(new Vector3(0, 1, 0), (angleSpeed * posOrNeg * Time.deltaTime));
        }

        for (int i = 0; i < wheels.Length; i++)
        {
            wheels[i].rotation += UpdateWheel(wheels[i].collider, wheels[i].graphics, wheels[i].rotation);
        }
    }

    /// <summary>
    /// Casts a ray down from the collider's world center over suspensionDistance plus radius. On a
    /// hit, the mesh sits one radius above the hit point; otherwise it hangs at full suspension
    /// extension. The return value is the spin to add this step.
    /// </summary>
    float UpdateWheel(WheelCollider wheelCollider, Transform wheelGraphics, float rotationVal)
    {

        RaycastHit wheelHit = new RaycastHit();

        // FIND COLLIDER CENTER  
        Vector3 rayPos = wheelCollider.transform.TransformPoint(wheelCollider.center);


        //CHECK IF RAYCAST TOUCH AN OBJECT AND STORE TOUCH POINT IN WHEELHIT
        if (Physics.Raycast(rayPos, -wheelCollider.transform.up,out wheelHit, wheelCollider.suspensionDistance + wheelCollider.radius))
        {
            //if touch then move the wheel center to the hit point and move up by the collider radius 
            wheelGraphics.transform.position = wheelHit.point + wheelCollider.transform.up * wheelCollider.radius;
        }
        else
        {
            //if dont touch then move the wheel center down by the suspension distance.
            wheelGraphics.transform.position = rayPos - wheelCollider.transform.up * wheelCollider.suspensionDistance;
        }
        
        // Combines the accumulated roll with the collider's current steer angle, both in the
        // collider's frame.
        wheelGraphics.transform.rotation = wheelCollider.transform.rotation * Quaternion.Euler(rotationVal, wheelCollider.steerAngle, 0);

        // rpm times 360 degrees over 60 seconds is rpm times 6 degrees per second. Example: 100
        // rpm adds 600 degrees per second.
        return (wheelCollider.rpm * 6 * Time.deltaTime);
    }

    void UpdatePhysics()
    {
        currentSpeed = GetComponent<Rigidbody>().velocity.magnitude;

        // Brake or Go
        if (Mathf.Abs(wheels[0].collider.rpm) < 10f)
        {
            brake = false;
        }
        else
        {
            if (accelerationPercent * wheels[0].collider.rpm >= 0)
            {
                brake = false;
            }
            else
            {
                brake = true;
            }
        }

        for (int i = 0; i < wheels.Length; i++)
        {
            if (brake)
            {
                wheels[i].collider.brakeTorque = brakePower;
            }
            else
            {
                
                wheels[i].collider.brakeTorque = 0;

                if (wheels[i].hasTraction)
                {
                    // Reverse uses half the engine power and gets no torque at half maxSpeed or
                    // above. Example: enginePower 1000 and -0.5 give -250.
                    if (accelerationPercent < 0f)
                    {
                        if (currentSpeed < (maxSpeed / 2))
                        {
                            wheels[i].collider.motorTorque = (enginePower / 2) * accelerationPercent;
                        }
                        else
                        {
                            wheels[i].collider.motorTorque = 0;
                        }
                    }
                    else
                    {
                        // Forward torque is cut to 0 once currentSpeed reaches maxSpeed.
                        if (currentSpeed < maxSpeed)
                        {
                            wheels[i].collider.motorTorque = enginePower * accelerationPercent;
                        }
                        else
                        {
                            wheels[i].collider.motorTorque = 0;
                        }
                    }                    
                }

            }
            
            // Steering is applied whether or not the car is braking.
            if (!wheels[i].isFixed)
            {
                wheels[i].collider.steerAngle = currentSteerAngle;
            }
        }
    }

    public virtual void Move(UserInput input)
    {
        UpdatePhysics();
    }


}
