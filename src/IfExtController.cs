/*
 * Sends the rhino-cured event to the level FSM.
 */
using UnityEngine;

public class IfExtController : LevelController
{
    public IfExtController() : base() { }

    public void FrancoisPassRhinoComplete()
    {
        FSM.SendEvent("IF_EXT / RHINO_CURED");
    }
}
