/*
 * Two serializable data holders for a driving camera: one stores the chosen distance, height and
 * rotation for forward and for reverse driving, the other stores min and max bounds for those
 * distance and height values plus two arrow offsets. Neither class clamps anything itself, so code
 * that edits the saved values must apply the bounds.
 */
using UnityEngine;

[System.Serializable]
public class CameraPropertiesSaves
{
    public float distance;
    public float height;
    public float rotation;
    public float reverseDistance;
    public float reverseHeight;
    public float rotationReverse;

    public CameraPropertiesSaves()
    {
        
    }

    public CameraPropertiesSaves(float _distance, float _height, float _rotation, float _reverseDistance, float _reverseHeight, float _rotationReverse)
    {
        distance = _distance;
        height = _height;
        rotation = _rotation;
        reverseDistance = _reverseDistance;
        reverseHeight = _reverseHeight;
        rotationReverse = _rotationReverse;
    }
}

[System.Serializable]
public class CameraProperties
{
    public float maxValueDistance = 15;
    public float minValueDistance = 5;
    public float maxValueHeight = 15;
    public float minValueHeight = 4.5f;
    public float maxValueDistanceReverse = 15;
    public float minValueDistanceReverse = 4;
    public float maxValueHeightReverse = 15;
    public float minValueHeightReverse = 4;
    public float offsetArrowY = 2;
    public float offsetArrowZ = 1;


    public CameraProperties()
    {
    }
}
