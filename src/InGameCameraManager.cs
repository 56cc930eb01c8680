/*
 * Keeps a camera trailing a target: each late frame it computes an offset point around the target,
 * eases toward it, pulls in in front of obstacles and aims at a watch point. The normal and
 * reverse views each have their own offset, height, yaw and limits, and backCameraIsActive chooses
 * between them. InitializeInGameCameraManager must run first, since it loads these values and
 * enables the per-frame work. RotateCamera, called each frame, spins the active view through one
 * full turn and then raises onAnimationComplete.
 */
using UnityEngine;

public class InGameCameraManager : MonoBehaviour
{
    public delegate void AnimationComplete ();
    public event AnimationComplete onAnimationComplete;

    void TriggerAnimationCompleteEvent ()
    {
        // Clearing takeFirstRotationValue first makes the next RotateCamera call record a fresh
        // start angle.
        takeFirstRotationValue = false;
        if (onAnimationComplete != null)
        {
            onAnimationComplete();
        }
    }

    public Transform target;
    public Transform watchPointForward;
    public Transform rayCastOrigin;
    public float damping = 5f;
    bool adjustCamera;
    Vector3 wantedPosition;
    float step;
    bool setCamera;
    Transform oldTarget;
    float distanceAfter;
    bool makeTween;

    /// <summary>
    /// Working copy that RotateCamera and CheckLimits edit; values are copied into it, so the save
    /// object passed to InitializeInGameCameraManager is not changed.
    /// </summary>
    public CameraPropertiesSaves cameraPropertiesSaves = new CameraPropertiesSaves();
    float initalRotation;
    float rotationSpeed = 90f;
    bool rotateCamera;

    //In this block are the variables to limit the movement of the camera during the game
    float maxValueDistance;
    float minValueDistance;
    float maxValueHeight;
    float minValueHeight;

    float maxValueDistanceReverse;
    float minValueDistanceReverse;
    float maxValueHeightReverse;
    float minValueHeightReverse;

    public void InitializeInGameCameraManager (CameraProperties _truck, CameraPropertiesSaves _truckSave)
    {
        cameraPropertiesSaves.distance = _truckSave.distance;
        cameraPropertiesSaves.height = _truckSave.height;
        cameraPropertiesSaves.rotation = _truckSave.rotation;

        cameraPropertiesSaves.reverseDistance = _truckSave.reverseDistance;
        cameraPropertiesSaves.reverseHeight = _truckSave.reverseHeight;
        cameraPropertiesSaves.rotationReverse = _truckSave.rotationReverse;

        maxValueDistance = _truck.maxValueDistance;
        minValueDistance = _truck.minValueDistance;
        maxValueHeight = _truck.maxValueHeight;
        minValueHeight = _truck.minValueHeight;
        maxValueDistanceReverse = _truck.maxValueDistanceReverse;
        minValueDistanceReverse = _truck.minValueDistanceReverse;
        maxValueHeightReverse = _truck.maxValueHeightReverse;
        minValueHeightReverse = _truck.minValueHeightReverse;

        adjustCamera = true;
        rotateCamera = false;
    }

    /// <summary>
    /// Does nothing until InitializeInGameCameraManager sets adjustCamera.
    /// </summary>
    void LateUpdate ()
    {
        if (adjustCamera)
        {
            if (target != null)
            {
                rayCastOrigin = target;

                if (watchPointForward == null)
                {
                    watchPointForward = target;
                }

                if (backCameraIsActive)
                {
                    // TransformPoint reads the offset in the target's local frame, so a negative
                    // distance stays behind the target as it turns; the yaw then swings that point
                    // around the target.
                    wantedPosition = target.TransformPoint (0, cameraPropertiesSaves.reverseHeight, cameraPropertiesSaves.reverseDistance);
                    wantedPosition = RotateAroundPoint(wantedPosition, target.position, Quaternion.Euler(new Vector3(0, cameraPropertiesSaves.rotationReverse, 0)));
                }
                else
                {
                    wantedPosition = target.TransformPoint (0, cameraPropertiesSaves.height, cameraPropertiesSaves.distance);
                    wantedPosition = RotateAroundPoint(wantedPosition, target.position, Quaternion.Euler(new Vector3(0, cameraPropertiesSaves.rotation, 0)));
                }
                // Closes a fraction of the gap each frame: at 60 fps with damping 5 the factor is
                // about 0.083, so about 8% of the gap per frame; Lerp clamps factors above 1.
                transform.position = Vector3.Lerp (transform.position, wantedPosition, Time.deltaTime * damping);

                if (!rotateCamera)
                {
                    // Casts from the target to the camera against the DamageObjects layer only;
                    // this is skipped while rotateCamera is set, so walls do not pull the camera
                    // in during a spin.
                    Ray ray = new Ray(rayCastOrigin.position, transform.position - rayCastOrigin.position);
                    float distance = Vector3.Distance(rayCastOrigin.position, transform.position);
                    RaycastHit hit;
                    //Creamos una capa de colision para que solo nos detecte el terreno y los muros
                    if (Physics.Raycast(ray, out hit, distance, 1 << LayerMask.NameToLayer("DamageObjects")))
                    {

                        Debug.DrawLine(ray.origin, hit.point, Color.red);
                        // Hits tagged cars are ignored; any other hit puts the camera at the hit
                        // point, overriding the eased position for this frame.
                        if (hit.collider.gameObject.tag != "cars")
                        {
                            transform.position = hit.point;
                        }
                    }
                    else
                    {
                        Debug.DrawRay(ray.origin, ray.direction * distance, Color.blue);
                    }

                }

                // The normal view aims at watchPointForward, which ChangeCameraTarget can swap;
                // the reverse view aims at the target.
                if (!backCameraIsActive)
                {
                    transform.LookAt (watchPointForward);
                }
                else
                {
                    transform.LookAt (target);
                }

            }
            // Clamping comes after the position is used, so an out-of-range value is applied for
            // one frame before it is pulled back.
            CheckLimits();

        }

    }

    public bool backCameraIsActive;

    /// <summary>
    /// Clamps only the active view's distance and height; for example, a distance of 12 with a max
    /// of 10 becomes 10.
    /// </summary>
    void CheckLimits()
    {
        if (!backCameraIsActive)
        {
            //Limitamos la distancia entre un valor minimo y maximo
            if (cameraPropertiesSaves.distance >= maxValueDistance)
            {
                cameraPropertiesSaves.distance = maxValueDistance;
            }

            if (cameraPropertiesSaves.distance <= minValueDistance)
            {
                cameraPropertiesSaves.distance = minValueDistance;
            }

            //Limitamos la altura entre un valor max y minimo
            if (cameraPropertiesSaves.height >= maxValueHeight)
            {
                cameraPropertiesSaves.height = maxValueHeight;
            }

            if (cameraPropertiesSaves.height <= minValueHeight)
            {
                cameraPropertiesSaves.height = minValueHeight;
            }
        }

        if (backCameraIsActive)
        {
            //Limitamos la distancia entre un valor minimo y maximo
            if (cameraPropertiesSaves.reverseDistance >= maxValueDistanceReverse)
            {
                cameraPropertiesSaves.reverseDistance = maxValueDistanceReverse;
            }

            if (cameraPropertiesSaves.reverseDistance <= minValueDistanceReverse)
            {
                cameraPropertiesSaves.reverseDistance = minValueDistanceReverse;
            }

           //Limitamos la altura entre un valor max y minimo
           if(cameraPropertiesSaves.reverseHeight >= maxValueHeightReverse)
           {
           cameraPropertiesSaves.reverseHeight = maxValueHeightReverse;
           }

           if(cameraPropertiesSaves.reverseHeight <= minValueHeightReverse)
           {
           cameraPropertiesSaves.reverseHeight = minValueHeightReverse;
           }
        }

    }

    bool takeFirstRotationValue;

    /// <summary>
    /// Adds rotationSpeed times deltaTime per call, so 90 degrees per second gives a full turn in
    /// about four seconds; the yaw keeps growing past 360, which Quaternion.Euler accepts.
    /// </summary>
    public void RotateCamera()
    {
        rotateCamera = true;
        //Take the initial rotation value to used for limit
        if(!takeFirstRotationValue)
        {
            if (backCameraIsActive)
            {
                initalRotation = cameraPropertiesSaves.rotationReverse;
            }
            else
            {
                initalRotation = cameraPropertiesSaves.rotation;
            }
            takeFirstRotationValue = true;
        }


        //Rotate the camera and first we looking if is in back camera view so we do the calcule for the reverse rotation
        if (backCameraIsActive)
        {
            cameraPropertiesSaves.rotationReverse += rotationSpeed * Time.deltaTime;
            // Measured from the angle taken on the first call, so a spin begun at 30 degrees
            // completes at 390.
            if(cameraPropertiesSaves.rotationReverse >= initalRotation + 360f)
            {
                TriggerAnimationCompleteEvent();
            }
        }
        else
        {
            cameraPropertiesSaves.rotation += rotationSpeed *Time.deltaTime;
            if (cameraPropertiesSaves.rotation >= initalRotation + 360f)
            {
                TriggerAnimationCompleteEvent();
            }
        }
    }

    //This method takes original position, pivot in where it spines and the angle
    private Vector3 RotateAroundPoint(Vector3 point, Vector3 pivot, Quaternion angle)
    {
        // With the pivot at the origin, point (0, 2, -5) turned 90 degrees about Y becomes (-5, 2,
        // 0); the height is kept.
        Vector3 resultado = point - pivot;   //Calculamos la dirrecion 
        resultado = angle * resultado;       //Rotamos la direccion
        resultado = resultado + pivot;       //Ahora sacamos la nueva posicion
        return resultado;                    //Retornamos la nueva posicion
    }

    public void ChangeCameraTarget(Transform newTarget)
    {
        oldTarget = watchPointForward;
        watchPointForward = newTarget;
    }

    public void ReturnToOriginalTarget()
    {
        // Finds the watch point by name, so an active object named FrontCameraPoint must be in the
        // scene; GameObject.Find skips inactive objects.
        watchPointForward = GameObject.Find("FrontCameraPoint").transform;
    }
}
