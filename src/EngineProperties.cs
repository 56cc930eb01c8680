/*
 * Serializable per-vehicle driving tuning with default values, plus the SoundNames entries used
 * for the engine and the ambulance sound.
 */
using UnityEngine;

[System.Serializable]
public class EngineProperties
{
    public float enginePower = 40;
    public float maxSteerAngle = 28;
    public float accelerationSpeed = .0025f;
    public float steerSpeed = .14f;
    public float maxSpeed = 10;
    public float brakePower = 20;
    public SoundNames engineSound;
    public SoundNames ambulance;
    
}
