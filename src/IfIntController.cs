/*
 * Switches the camera rail to a floor collider taken by index from CameraTrakerManager, and
 * forwards a proximity event to the Well's FSM.
 */
using UnityEngine;

public class IfIntController : LevelController
{
    private CameraTrakerManager CTM;
    private GameObject _well;

    public override void Start()
    {
        base.Start();
        CTM = GetComponent<CameraTrakerManager>();
        _well = GameObject.Find("Well");
    }

    public void GoToFloor(int index)
    {
        // GetPoints must follow the swap, because the follower keeps using its cached points until
        // then.
        Camera.main.GetComponent<CameraRailFollower>().EdgeCollider2D = CTM.getNextFloor(index);
        Camera.main.GetComponent<CameraRailFollower>().GetPoints();
    }

    public void FrancoisIsNextToWell()
    {
        _well.GetComponentInChildren<PlayMakerFSM>().SendEvent("IF_INT / FRANCOIS_IS_NEXT");
    }

    void Update()
    {
    }
}
