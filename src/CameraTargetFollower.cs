/*
 * Keeps the camera's x so that the followed object stays inside a dead zone, and eases the camera
 * onto a new target when one is set. The dead zone has a wide margin on the side the character
 * faces and a narrow one behind it. Update runs one of two modes. In normal follow, a turn must
 * last timerDirection seconds before the margins swap along a sine ease driven by progress. In
 * target change, changeTargetProgress pulls the camera toward the target, and the end of that
 * blend resets the direction state. Both modes clamp x so the view stays between leftBorder and
 * rightBorder. OnEnable and ChangeTarget both start a target-change blend, and initDirection needs
 * toFollow to carry a Character.
 */
using UnityEngine;

public class CameraTargetFollower : MonoBehaviour {

	public GameObject toFollow;
	public Transform leftBorder;
	public Transform rightBorder;

	private float _timerLeft;
	private bool isChangingTarget = false;
	private bool isChangingDirection = false;
	private bool changingRight;
	private Vector3 pos;
	private float screenHalfWidth;
	private bool lookRight;
	
	//percentage of screen size
	public float backArea = 25.0f;
	public float headArea = 70.0f;
	
	//speed percentage
	public float speedChangeTarget = 0.1f;
	public float speedChangeDirection = 0.01f;


	//percent of the time passibles between two animation direction change
	public float timerDirection = 1.0f;
	
	private float widthBack;
	private float widthHead;
	private float widthDelta;
	private float progress;
	private float changeTargetDelta;
	private float changeTargetProgress;

	private float _piRatio;
	private float _pi;

	private bool _isfirstMove;
	private float _posX;

	// Use this for initialization
	void Start () {
		pos = new Vector3 ();
		isChangingDirection = false;
		// Half the visible width in world units: orthographicSize is half the height, times the
		// aspect ratio. For example, size 5 at 1920x1080 gives about 8.89.
		screenHalfWidth = Camera.main.orthographicSize * Screen.width / Screen.height;
		initDirection ();
		// Margins are percentages of the full width. With a half width of 8.89 and the defaults 25
		// and 70, widthBack is about 4.44 and widthHead about 12.44.
		widthBack = screenHalfWidth * 2.0f * backArea / 100.0f;
		widthHead = screenHalfWidth * 2.0f * headArea / 100.0f;

		// for ease
		_pi = Mathf.PI;
		_piRatio = Mathf.PI / 2.0f;

		_posX = toFollow.transform.position.x;
	}
	
	void Update () {
		
		//not currently changing target
		if (!isChangingTarget) {

			// After a target blend ends, the camera holds still until the target's x differs from
			// the value stored in _posX at that moment.
			if (_isfirstMove) { // for first move when change level
				if(toFollow.transform.position.x == _posX) {
					return;
				}
			}
			_isfirstMove = false; //in case of the character does not move even if we change level

			//check if character is actually changing direction (from left to right or from right to left)
			if (toFollow.GetComponent<Character>().lookingLeft && lookRight) {
				_timerLeft -= Time.deltaTime;
				if (_timerLeft < 0.0f) {
					lookRight = false;
					isChangingDirection = true;
				}
			} else if (!toFollow.GetComponent<Character>().lookingLeft && !lookRight ){
				_timerLeft -= Time.deltaTime;
				if (_timerLeft < 0.0f) {
					lookRight = true;
					isChangingDirection = true;
				}
			}
			else {
				
				_timerLeft = timerDirection;
			}

			float playerX = toFollow.transform.position.x;
			
			//if is changing direction
			if (isChangingDirection) {

				if (lookRight) {
					
					progress -= speedChangeDirection;
					// The sine ease maps progress 0..1 onto widthDelta 0..1 with slow ends, and
					// progress 0.5 gives 0.5. The step is per frame, not scaled by deltaTime, so
					// 0.01 makes a full swap take 100 frames.
					widthDelta = (Mathf.Sin(progress * _pi - (_piRatio)) * 0.5f + 0.5f);
					if (progress <= 0.0f) {
						isChangingDirection = false;
						widthDelta = 0.0f;
						progress = 0.0f;
					}
				}
				else {
					
					progress += speedChangeDirection;
					widthDelta = (Mathf.Sin(progress * _pi - (_piRatio)) * 0.5f + 0.5f);
					if (progress >= 1.0f) {
						isChangingDirection = false;
						widthDelta = 1.0f;
						progress = 1.0f;
					}
				}
			}

			// With widthDelta 0 (looking right), the left margin is widthBack and the right one
			// widthHead. With the numbers above the zone is camX-4.44 to camX-3.56, so the player
			// sits left of center with room ahead on the right.
			float widthLeft = Mathf.Lerp(widthBack, widthHead, widthDelta);
			float widthRight = Mathf.Lerp(widthHead, widthBack, widthDelta);

			// checking if we trying to find x position for the camera 
			if ((transform.position.x - screenHalfWidth + widthLeft < playerX) && (transform.position.x + screenHalfWidth - widthRight > playerX)) {
				// no need to move camera
				playerX = Camera.main.transform.position.x; 
			} else if (transform.position.x - screenHalfWidth + widthLeft >= playerX) {
				// The player has crossed the left edge, so the camera is placed with the player
				// exactly on that edge: camX = playerX + halfWidth - widthLeft.
				playerX = toFollow.transform.position.x + screenHalfWidth - widthLeft;
			} else if (transform.position.x + screenHalfWidth - widthRight <= playerX) {
				// The mirror case puts the player exactly on the right edge of the zone.
				playerX = toFollow.transform.position.x + widthRight - screenHalfWidth;
			}

			// limite overflow of camera
			playerX = Mathf.Clamp(playerX, leftBorder.position.x + screenHalfWidth, rightBorder.position.x - screenHalfWidth);
			
			pos.Set(playerX, Camera.main.transform.position.y, transform.position.z);
			transform.position = pos;
		} 
		//changing target
		else {

			// Here speedChangeTarget is added once per frame, so the default 0.1 ends the blend
			// after 10 frames.
			changeTargetProgress += speedChangeTarget;
			
			changeTargetDelta = (Mathf.Sin(changeTargetProgress * _pi - (_piRatio)) * 0.5f + 0.5f);
			
			// limite overflow of camera
			float xClamped;
			float targetX = toFollow.transform.position.x;

			// Lerp starts from the camera's current x, not its x when the blend began, so each
			// frame closes a growing share of the remaining gap.
			xClamped = Mathf.Lerp(transform.position.x, targetX, changeTargetDelta);
			xClamped = Mathf.Clamp(xClamped, leftBorder.position.x + screenHalfWidth, rightBorder.position.x - screenHalfWidth);
			
			pos.Set(xClamped, Camera.main.transform.position.y, transform.position.z);
			transform.position = pos;
			
			// At the end, isChangingDirection with progress 0.5 eases the margins from the
			// midpoint to the side set by initDirection. _isfirstMove then holds the camera until
			// the target moves.
			if (changeTargetProgress >= 1.0f) {
				
				isChangingTarget = false;
				isChangingDirection = true;
				_timerLeft = 0.0f;
				progress = 0.5f;
				changeTargetProgress = 0.0f;	

				_posX = toFollow.transform.position.x;
				_isfirstMove = true;

				// Puts back a speed saved by ChangeTargetWithSpeed. Any value within 0.01 of zero
				// counts as nothing saved.
				if (System.Math.Abs(_previousSpeedChangeTarget) > 0.01) {
					speedChangeTarget = _previousSpeedChangeTarget;
					_previousSpeedChangeTarget = 0.0f;
				}

			}
		}
	}

	public void OnEnable() {
		initPosCam ();
	}

	/// <summary>
	/// Starts a blend toward nextFollow and sets lookRight, widthDelta and progress from the new
	/// target's facing.
	/// </summary>
	public void ChangeTarget (GameObject nextFollow) {
		isChangingTarget = true;
		changeTargetProgress = 0.0f;
		toFollow = nextFollow;
		initDirection ();
	}

	private float _previousSpeedChangeTarget = 0.0f;
	/// <summary>
	/// The time argument is a per-frame step, not a duration: 0.05 gives a blend of 20 frames. The
	/// previous speed comes back when the blend ends.
	/// </summary>
	public void ChangeTargetWithSpeed(GameObject nextFollow, float time) {
		// A speed saved by a blend still running stays the one to put back.
		if (System.Math.Abs(_previousSpeedChangeTarget) <= 0.01) {
			_previousSpeedChangeTarget = speedChangeTarget;
		}
		speedChangeTarget = time;
		ChangeTarget (nextFollow);
	}

	/// <summary>
	/// Ends a blend at once, without the end-of-blend resets in Update and without putting back a
	/// saved speed.
	/// </summary>
	public void _changeTargetFinish () {
		isChangingTarget = false;
	}
	
	/// <summary>
	/// Used by OnEnable to start a blend toward the current toFollow.
	/// </summary>
	public void initPosCam() {
		isChangingTarget = true;
		changeTargetProgress = 0.0f;
		initDirection ();
	}
	
	private void initDirection() {
		if (toFollow.GetComponent<Character>().lookingLeft) {
			lookRight = false;
			widthDelta = 1;
			progress = 1;
		} else {
			lookRight = true;
			widthDelta = 0;
			progress = 0;
		}
	}
}
