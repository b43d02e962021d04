/*
 * Drives the target from the arrow keys each frame. Left wins when both are held, and with neither
 * held the character is stopped.
 */
using UnityEngine;

public class KeyboardController : AInputController
{
    public override void Start()
    {
        base.Start();
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            target.MoveLeft();
            return;
        }
        else if (Input.GetKey(KeyCode.RightArrow))
        {
            target.MoveRight();
            return;
        }

        // This runs every frame without a key, so it also clears destinations and fires pending
        // callbacks.
        target.Stop();
    }
}
