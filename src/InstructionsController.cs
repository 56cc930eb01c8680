/*
 * Adds no members, so only the generic interface controller's behaviour applies.
 */
using UnityEngine;

public class InstructionsController : GenericInterfaceController
{
	
}
