/*
 * Level hooks that each take control away from the player through DesactivateControl before
 * sending an event to the matching FSM.
 */
using UnityEngine;

public class AzayIntController : LevelController
{
    // Components
    public PlayMakerFSM Berthelot;
    public PlayMakerFSM ItemNoisy;

    public AzayIntController() : base() { }

    public void BerthelotPushFrancois()
    {
        DesactivateControl();
        Berthelot.SendEvent("AZAY_INT_PUSHING");
    }

    public void ItemNoisySparkArrived()
    {
        DesactivateControl();
        ItemNoisy.SendEvent("AZAY_INT / SPARK_ARRIVED");
    }
}
