/*
 * Extends the level controller for a multi-floor interior: GoToFloor sets a pending floor index
 * and retargets the camera, and the next Update sees the index change and applies that floor's
 * music, rain particles, camera borders and rail. It also runs an armor puzzle whose head, body
 * and legs pieces are cycled by switch callbacks until all three indices are zero. The remaining
 * callbacks forward events to the Jacque and Goose FSMs or restore control.
 */
using UnityEngine;

public class RambouilletIntController : LevelController {

	public AudioClip[] Clips;
	public AudioSource Source;

	private CameraTrakerManager _CTM;
	private PlayMakerFSM _jacqueFSM;
	private PlayMakerFSM _gooseFSM;
	/// <summary>
	/// GoToFloor writes _newIndex; Update compares it with _oldIndex so a floor change is applied
	/// once.
	/// </summary>
	private int _oldIndex;
	private int _newIndex;
	public GameObject ParticleRain;
	
	/// <summary>
	/// Indexed by floor number, so each array needs an entry for every floor passed to GoToFloor.
	/// </summary>
	public Transform[] BorderLeft = new Transform[2];
	public Transform[] BorderRight = new Transform[2];

	/// <summary>
	/// Current piece per armor slot, 0 to 3; the puzzle counts as won when all three are zero.
	/// </summary>
	private int _indHead, _indBody, _indLegs;
	public GameObject[] ArmorHead = new GameObject[4];
	public GameObject[] ArmorBody = new GameObject[4];
	public GameObject[] ArmorLegs = new GameObject[4];
	public bool FlagMiniGame;

	/// <summary>
	/// start this instance.
	/// </summary>
	public override void Start () {
		base.Start();

		_CTM		 =GetComponent<CameraTrakerManager>();
		_gooseFSM  = GameObject.Find("Goose_move").GetComponent<PlayMakerFSM>();
		_jacqueFSM = GameObject.Find("Jacque_move").GetComponent<PlayMakerFSM>();
		_newIndex	 = 0;
		_oldIndex	 = 0;
		ParticleRain.SetActive(false);
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update(){

		//mini jeux
		if(FlagMiniGame)
		{
			// The win check is polled every frame; clearing the flag makes it report only once.
			if(_indHead == 0 && _indBody==0 && _indLegs==0)
			{
				Debug.Log("You win");
				FlagMiniGame = false;
			}
		}

		//changement d'etage
		if(_newIndex != _oldIndex)
		{
			
			_oldIndex = _newIndex;
			
			Source.clip = Clips[0];
			ParticleRain.SetActive(false);
			// Only floor 2 uses the second clip and turns rain on; every other floor reverts to
			// the first clip with rain off.
			if(_oldIndex == 2)
			{
				Source.clip = Clips[1];
				ParticleRain.SetActive(true);
			}
			// A new clip stops the source, so the floor's music is started again.
			Source.Play();

			Camera cam = Camera.main;

			cam.GetComponent<CameraTargetFollower>().leftBorder = BorderLeft[_oldIndex];
			cam.GetComponent<CameraTargetFollower>().rightBorder = BorderRight[_oldIndex];
			// GetPoints is called after the rail collider is replaced so the rail follower works
			// on the new floor's collider.
			cam.GetComponent<CameraRailFollower>().EdgeCollider2D = _CTM.getNextFloor(_oldIndex);
			cam.GetComponent<CameraRailFollower>().GetPoints();
			
		}
	}

	public void StartMiniGameArmor()
	{
		FlagMiniGame = true;
		// Integer Random.Range excludes the upper bound, so each piece starts at 1, 2 or 3, never
		// the solved 0.
		_indHead = Random.Range(1, 4);
		ArmorHead[0].SetActive(false);
		ArmorHead[_indHead].SetActive(true);

		_indBody = Random.Range(1, 4);
		ArmorBody[0].SetActive(false);
		ArmorBody[_indBody].SetActive(true);

		_indLegs = Random.Range(1, 4);
		ArmorLegs[0].SetActive(false);
		ArmorLegs[_indLegs].SetActive(true);
	}

	public void SwitchHead()
	{
		// Each switch advances its slot modulo 4, and head and legs also advance a second slot;
		// e.g. head 3, legs 1 becomes head 0, legs 2.
		ArmorHead[_indHead].SetActive(false);
		_indHead++;
		_indHead %=4;
		ArmorHead[_indHead].SetActive(true);

		ArmorLegs[_indLegs].SetActive(false);
		_indLegs++;
		_indLegs %=4;
		ArmorLegs[_indLegs].SetActive(true);
	}

	public void SwitchBody()
	{
		ArmorBody[_indBody].SetActive(false);
		_indBody++;
		_indBody %=4;
		ArmorBody[_indBody].SetActive(true);
	}

	public void SwitchLegs()
	{
		ArmorLegs[_indLegs].SetActive(false);
		_indLegs++;
		_indLegs %=4;
		ArmorLegs[_indLegs].SetActive(true);

		// Legs also advance the body, so the three switches interact and the puzzle needs a
		// combination of presses.
		ArmorBody[_indBody].SetActive(false);
		_indBody++;
		_indBody %=4;
		ArmorBody[_indBody].SetActive(true);
	}

	#region callback
	/// <summary>
	/// jacques event
	/// </summary>
	public void JacqueGotoRight()
	{
		_jacqueFSM.SendEvent("JACQUE_GO_TO_RIGHT");

	}
	public void JacqueGotoLeft()
	{
		_jacqueFSM.SendEvent("JACQUE_GO_TO_LEFT");
	}

	/// <summary>
	/// goose event
	/// </summary>
	public void GooseGotoRight()
	{
		_gooseFSM.SendEvent("GOOSE_GO_TO_RIGHT");
	}
	public void ActiveControl()
	{
		ReactivateControl();
	}
	public void GooseGotoLeft()
	{
		_gooseFSM.SendEvent("GOOSE_GO_TO_LEFT");		
	}
	#endregion

	/// <summary>
	/// Updates clip and camera right away; Update then sees _newIndex differ from _oldIndex and
	/// repeats the setup, also playing the music and toggling rain.
	/// </summary>
	public void GoToFloor(int index)
	{
		_newIndex = index;
		Source.clip = Clips[0];

		if(index == 2)
		{
			Source.clip = Clips[1];
		}

		Camera cam = Camera.main;
		
		cam.GetComponent<CameraTargetFollower>().leftBorder = BorderLeft[index];
		cam.GetComponent<CameraTargetFollower>().rightBorder = BorderRight[index];
		cam.GetComponent<CameraRailFollower>().EdgeCollider2D = _CTM.getNextFloor(index);
		Camera.main.GetComponent<CameraRailFollower>().GetPoints();
	}
}
