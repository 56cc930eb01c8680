/*
 * One flag per direction, set by PlayerInputController and read by Move.
 */
using UnityEngine;

public class UserInput 
{
	public bool up;
    public bool down;
    public bool left;
    public bool right;    
}
