/*
 * Tutorial level controller: after base setup it hides Spark's crown and caches the chest's FSM,
 * then relays tutorial callbacks to the level and chest FSMs.
 */
using UnityEngine;

public class TutoController : LevelController {

	private PlayMakerFSM _chestFSM;
	
	public override void Start () {
		base.Start();

		Spark spark = _spark.GetComponent<Spark>();
		spark.HideCrown();

		_chestFSM = GameObject.Find("tuto_chest").GetComponent<PlayMakerFSM>();
	}

	public void FrancoisOutComplete()
	{
		FSM.FsmVariables.GetFsmBool("FrancoisOutComplete").Value = true;
	}

	public void FrancoisIsNextToChest()
	{
		_chestFSM.SendEvent("FrancoisIsNextToChest");
	}
}
