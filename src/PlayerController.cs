/*
 * Moves its object 0.04 units per Move call along each pressed direction in its local space.
 * Opposite keys cancel out and diagonal presses add together.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour, IPlayer {

    private float speed = 0.04f;

    public event PlayerIsDead onPlayerIsDead;

    public void TriggerPlayerIsDeadEvent()
    {
    }


    //Move
    public void Move(UserInput input)
    {
        if (input.up)
        {
            gameObject.transform.Translate(Vector3.up * speed);
        }
        if (input.down)
        {
            gameObject.transform.Translate(Vector3.down * speed);
        }
        if (input.left)
        {
            gameObject.transform.Translate(Vector3.left * speed);
        }
        if (input.right)
        {
            gameObject.transform.Translate(Vector3.right * speed);
        }
        
    }
}
