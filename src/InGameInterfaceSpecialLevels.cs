/*
 * Uses the in-game HUD behaviour unchanged, adding no members of its own.
 */
using UnityEngine;

public class InGameInterfaceSpecialLevels : InGameInterfaceController
{
}
