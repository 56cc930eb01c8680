/*
 * Names each music track and sound effect; Unity stores enum fields as integers, so append new
 * names rather than insert them.
 */
#region

using UnityEngine;

#endregion

public enum SoundNames
{
    TS_Music,
    InGame_Music,
    EngineSmallTruck,
    EngineMedTruck,
    EngineBigTruck,
    Amublance,
    ButtonGeneric,
    ButtonUpgrade,
    CargoPoof,
    CarHit,
    CarHit2,
    LevelCompleted,
    WhoosIn,
    WhoosOut
}
