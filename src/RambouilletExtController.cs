using UnityEngine;

/// <summary>
/// Exterior stage whose hunter appears only when the trap has not been set.
/// </summary>
public class RambouilletExtController : LevelController {
	private PlayMakerFSM _hunterFSM;

	
	public override void Start () {
		base.Start();
		
		// Needs an object named "Hunter_trigger" in the scene at Start.
		_hunterFSM = GameObject.Find("Hunter_trigger").GetComponent<PlayMakerFSM>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//activate the hunter when the trap is not enabled
	public void ActiveHunter()
	{
		bool trapEnabled = FSM.FsmVariables.GetFsmBool("TrapEnabled").Value;
		if(!trapEnabled)
		{
			_hunterFSM.gameObject.SetActive(true);
		}		
	}
}
