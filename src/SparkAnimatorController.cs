/*
 * Animation-event handler that sets SparkFallComplete on the first PlayMaker FSM whose object is
 * named tuto_chest.
 */
using UnityEngine;

public class SparkAnimatorController : MonoBehaviour {

	public void OnFallAnimComplete()
	{
		foreach (PlayMakerFSM p in PlayMakerFSM.FsmList) 
		{
			if(p.name == "tuto_chest")
			{
				p.FsmVariables.GetFsmBool("SparkFallComplete").Value = true;
				break;
			}
		}
	}
}
