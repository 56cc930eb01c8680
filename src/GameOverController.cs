/*
 * Game-over screen that uses the base controller's input and loading behaviour unchanged.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using Vectrosity;

public class GameOverController : GenericInterfaceController 
{
}
