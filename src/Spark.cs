/*
 * Drives the Spark character: Awake caches its required components and scene objects and
 * subscribes to the character's rotation event, which OnDestroy unsubscribes. On each turn it
 * flips the pick button and tells the item collector which way to face. Start shows the glasses
 * sprite only when the saved game has the bonus item, and the remaining methods toggle following,
 * crown visibility and teleporting.
 */
using UnityEngine;

/// <summary>
/// Spark.
/// </summary>
[RequireComponent(typeof(FollowTarget))]
[RequireComponent(typeof(ItemCollector))]
[RequireComponent(typeof(Character))]
public class Spark : MonoBehaviour {
	
	private Character _character;
	private Animator _animator;
	private ItemCollector _itemCollector;
	private FollowTarget _followTarget;

	private GameObject _pickButton;
	public SpriteRenderer _glassesImage;
	private SpriteRenderer _crownImage;

	/// <summary>
	/// A Y rotation of 180 faces the button left; zero faces it right.
	/// </summary>
	private Vector3 _leftEuler = new Vector3(0, 180);
	private Vector3 _rightEuler = new Vector3();

	public void OnLevelWasLoaded(int level) {
		Debug.Log("LevelLoaded : "+level);
	}
	
	public void Awake()
	{
		Debug.Log("Start Spark");

		_character = GetComponent<Character>();
		_animator = GetComponentInChildren<Animator>();
		_followTarget = GetComponent<FollowTarget>();
		_itemCollector = GetComponent<ItemCollector>();

		_pickButton = GameObject.Find("spark_key_button");

		
		// Subscribed in Awake so turns are handled from the first frame; OnDestroy removes the
		// handler so the character keeps no reference to this destroyed component.
		_character.OnRotation += OnCharacterTurn;

		// Needs a scene object named crown_1_spark_anim with a SpriteRenderer.
		_crownImage = GameObject.Find("crown_1_spark_anim").GetComponent<SpriteRenderer>();
	}

	public void Start(){
		if(_glassesImage != null)
		{
			if(DataManager.Instance.GetGameData().BonusItem)
			{
				_glassesImage.enabled = true;
			}
			else
			{
				_glassesImage.enabled = false;
			}
		}
	}

	public void DesactivateFollowScript()
	{
		_followTarget.enabled = false;
	}

	public void ActivateFollowScript()
	{
		_followTarget.enabled = true;
	}

	/// <summary>
	/// remove the callback
	/// </summary>
	public void OnDestroy()
	{
		_character.OnRotation -= OnCharacterTurn;
	}

	/// <summary>
	/// Rotate the itemCollector when the character turn
	/// </summary>
	public void OnCharacterTurn()
	{
		// A character Y rotation within 0.1 degrees of 180 gives the button zero rotation and
		// turns the item right; any other angle does the reverse.
		if(Mathf.Abs(_character.transform.eulerAngles.y - 180)<0.1)
		{
			//turn right
			_pickButton.transform.eulerAngles = _rightEuler;
			_itemCollector.TurnRight();
		}
		else
		{
			//turn left
			_pickButton.transform.eulerAngles = _leftEuler;
			_itemCollector.TurnLeft();
		}
	}

	/// <summary>
	/// hie the crown under salamandre
	/// </summary>
	public void HideCrown()
	{
		// Only alpha changes, so the tint is kept; 0 hides the crown and ShowCrown's 255 restores
		// full opacity.
		Color32 color = _crownImage.color;
		color.a = 0;
		_crownImage.color = color;
	}

	/// <summary>
	/// Show the crown under sal
	/// </summary>
	public void ShowCrown()
	{
		Color32 color = _crownImage.color;
		color.a = 255;
		_crownImage.color = color;
	}

	/// <summary>
	/// Teleportation the follower the next to target
	/// </summary>
	public void Teleportation(){
		_followTarget.Teleportation();
	}

}
