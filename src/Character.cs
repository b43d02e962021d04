/*
 * Moves a Rigidbody2D character left and right in one of two ways. Callers can push it each step
 * through MoveLeft and MoveRight, or give GotoPoint a target x, which FixedUpdate then pursues
 * until it is reached or passed. LateUpdate clamps horizontal speed to maxSpeed, drives the
 * animator and footstep sounds, and treats near-zero speed as stillness. An optional callback,
 * stored as a target object and message name by the GotoPointCallBack methods, is sent once on the
 * next Stop or still frame. Facing is changed by swapping euler y and raises OnRotation.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class Character : MonoBehaviour, ICharacter
{
    public GameObject Horse;
    public GameObject FrancoisContainer;
    public delegate void RotationHandler();
    public event RotationHandler OnRotation;

    public float myAng = 0;
    public float acceleration = 1f;
    public float maxSpeed = 10f;
    public float initialSpeed = 2f;
    public float animationSpeedFactor = 1f;
    public bool lookLeft = true;
    public bool lookingLeft = true;

    private AudioSource _audioSource;
    public AudioClip[] AudioMove = new AudioClip[5];

    /// <summary>
    /// Vector2.zero means no destination, so a target of exactly (0,0) is not tracked by
    /// FixedUpdate.
    /// </summary>
    private Vector2 _destination = Vector2.zero;
    private Vector2 _tempVec = Vector2.zero;
    private Animator _animator;
    private Vector3 _leftRotation;
    private Vector3 _rightRotation;
    private Rigidbody2D _rigidBody;
    private Vector2 _previousSpeed;
    /// <summary>
    /// Pending callback: a message name sent to _callBackTarget on the next stop or still frame.
    /// </summary>
    private string _callBackName;
    private GameObject _callBackTarget;
    private bool _movingRight = false;
    private bool _isMoving = false;


    void Start ()
    {
	}

    void Awake()
    {
        _rigidBody = GetComponent<Rigidbody2D>();
        _animator = GetComponentInChildren<Animator>();

        // Facing swaps euler y between 0 and 180 while keeping the starting x and z. With lookLeft
        // set, y 0 is the left-facing pose.
        _leftRotation = new Vector3(transform.rotation.eulerAngles.x, 180f, transform.rotation.eulerAngles.z);
        _rightRotation = new Vector3(transform.rotation.eulerAngles.x, 0f, transform.rotation.eulerAngles.z);

        if(lookLeft)
        {
            _leftRotation.y = 0f;
            _rightRotation.y = 180f;
        }

        _audioSource = GetComponent<AudioSource>();

        // With a horse assigned, the horse's animator drives animation and the FrancoisContainer
        // object is destroyed.
        if (Horse != null)
        {
            Horse.transform.SetParent(gameObject.transform);
            _animator = Horse.GetComponentInChildren<Animator>();
            Destroy(FrancoisContainer);
        }
    }

    public void FixedUpdate()
    {
        // While a destination is set, each physics step pushes toward it until x reaches or passes
        // it, then snaps onto it.
        if (_destination != Vector2.zero)
        {
            float dist = _destination.x - transform.localPosition.x;
            
            if(_movingRight)
            {
                if(dist <= 0)
                {
                    _EndDestination();
                }
                else
                {
                    // Passing false keeps the destination, which MoveRight would otherwise clear.
                    MoveRight(false);
                }

            }
            else
            {
                if(dist >= 0)
                {
                    _EndDestination();
                }
                else
                {
                    MoveLeft(false);
                }

            }
        }
    }

    private void _EndDestination(bool replace = true)
    {
        if (replace)
        {
            // Puts the body exactly on the target x, where it may have stopped short or past.
            Vector3 position = transform.localPosition;

            position.Set(_destination.x, transform.localPosition.y, transform.localPosition.z);
            transform.localPosition = position;
        }
        
        Stop();
    }

    private void _execGotoCallBack()
    {
        if(_callBackTarget)
        {
            // The fields are cleared before SendMessage, so the callback fires only once, and a
            // callback that starts a new GotoPointCallBack keeps its new target.
            String name = _callBackName;
            GameObject target = _callBackTarget;
            _callBackName = null;
            _callBackTarget = null;
            target.SendMessage(name);
        }
    }

    public void LateUpdate()
    {
        // Speeds within ±0.1 count as still; this band is what ends the walk animation and sound.
        if (!(_rigidBody.velocity.x < 0.1f && _rigidBody.velocity.x > -0.1f))
        {
            if (_rigidBody.velocity.x > maxSpeed)
            {
                _tempVec.Set(0, _rigidBody.velocity.y);
                _tempVec.x = maxSpeed;
                _rigidBody.velocity = _tempVec;
            }
            else if (_rigidBody.velocity.x < -maxSpeed)
            {
                _tempVec.Set(0, _rigidBody.velocity.y);
                _tempVec.x = -maxSpeed;
                _rigidBody.velocity = _tempVec;
            }

            _animator.SetBool("moving", true);

            // Animation speed is a tenth of the horizontal speed times the factor: a speed of 5
            // with factor 1 gives 0.5.
            _animator.speed = Mathf.Abs(_rigidBody.velocity.x)/10 * animationSpeedFactor;

            MovingSound();
        }
        else
        {
            _animator.speed = 1f;
            _animator.SetBool("moving", false);
            _isMoving = false;
            _audioSource.Stop();
            // This runs on every still frame, so a pending callback fires on the first frame the
            // body is nearly at rest.
            _execGotoCallBack();
        }
    }

    public void MovingSound()
    {
        if (_animator.GetBool("moving"))
        {
            if(!_audioSource.isPlaying)
            {
                int i = UnityEngine.Random.Range(0,AudioMove.Length);
                _audioSource.clip = AudioMove[i];

                // The delay is half the animator speed minus the clip length: a speed of 0.5 and a
                // 0.2 s clip give 0.05 s.
                float PlayDelay = 1f * _animator.speed / 2f - AudioMove[i].length;

                _audioSource.PlayDelayed(PlayDelay);
            }
        }
        else
        {
            _audioSource.Stop();
        }
    }

    public void GotoPointCallBackV3(Vector3 vector, GameObject callBackTarget, string callBackName, bool exactPosition)
    {
        _callBackName = callBackName;
        _callBackTarget = callBackTarget;
        GotoPointV3(vector, exactPosition);
    }

    public void GotoPointCallBack(Vector2 vector, GameObject callBackTarget, string callBackName, bool exactPosition)
    {
        _callBackName = callBackName;
        _callBackTarget = callBackTarget;
        GotoPoint(vector, exactPosition);
    }

    public void GotoPointV3(Vector3 vector, bool exactPosition = false)
    {
        Vector2 vec2 = new Vector2();
        vec2.Set(vector.x, vector.y);
        GotoPoint(vec2, exactPosition);
    }

    public void GotoPoint(Vector2 vector, bool exactPosition = false)
    {
        _isMoving = true;
        _destination = vector;
        float dist = _destination.x - transform.localPosition.x;
        // Targets closer than 2 units are not walked to unless exactPosition is set. The character
        // only turns and stops in place, which fires any callback at once.
        if (dist > -2 && dist < 2 && !exactPosition)
        {
            if (dist < 0)
            {
                LookLeft();
            }
            else
            {
                LookRight();
            }
            _EndDestination(false);
        }
        else
        {
            if (dist < 0)
            {
                LookLeft();
                // Horizontal speed starts at initialSpeed and vertical speed is zeroed;
                // FixedUpdate then keeps adding force. For example, at x 3 with a target at 10,
                // dist is 7, so the velocity becomes (initialSpeed, 0) moving right.
                _tempVec.Set(-initialSpeed, 0);
                _movingRight = false;
            }
            else
            {
                _tempVec.Set(initialSpeed, 0);
                LookRight();
                _movingRight = true;
            }
            _rigidBody.velocity = _tempVec;
        }
    }

    public void MoveLeft(bool resetDestination = true, bool initialMovement = false)
    {
        if(resetDestination)
        {
            _destination = Vector2.zero;
        }

        // The y force comes from myAng and is negated when going left.
        _rigidBody.AddForce(new Vector2(-acceleration, -myAng));

        if (initialMovement)
        {
            // initialMovement lifts a standing or slow start straight to initialSpeed and turns
            // the character.
            if (_rigidBody.velocity.x > -initialSpeed)
            {
                _tempVec.Set(-initialSpeed, 0);
                _rigidBody.velocity = _tempVec;
                LookLeft();
            }
        }

        // If the body is still moving the other way after the push, it stops instead of turning
        // gradually.
        if (_rigidBody.velocity.x > 0)
        {
            Stop();
        }
    }

    public void MoveRight(bool resetDestination = true, bool initialMovement = false)
    {
        if (resetDestination)
        {
            _destination = Vector2.zero;
        }

        _rigidBody.AddForce(new Vector2(acceleration, myAng));

        if (initialMovement)
        {
            if (_rigidBody.velocity.x < initialSpeed)
            {
                _tempVec.Set(initialSpeed, 0);
                _rigidBody.velocity = _tempVec;
                LookRight();
            }
        }

        if (_rigidBody.velocity.x < 0)
        {
            Stop();
        }
        else if (_rigidBody.velocity.x < _previousSpeed.x)
        {
            // While pushing right, x speed is never allowed to drop below the previous step's
            // value, which _previousSpeed holds.
            _rigidBody.velocity = _previousSpeed;
        }

        _previousSpeed.Set(_rigidBody.velocity.x, _rigidBody.velocity.y);
    }

    public void setAngle(float angle){
        myAng = angle;
    }

    public void LookLeft()
    {
        transform.eulerAngles = _leftRotation;
        lookingLeft = true;
        
        if (OnRotation != null)
        {
            OnRotation();   
        }
    }

    public void LookRight()
    {
        transform.eulerAngles = _rightRotation;
        lookingLeft = false;
        
        if (OnRotation != null)
        {
            OnRotation();
        }
    }

    public bool IsMoving()
    {
        return _isMoving;
    }

    /// <summary>
    /// Every stop clears the destination and fires any pending callback, including stops from
    /// controllers and collisions.
    /// </summary>
    public void Stop()
    {
        _rigidBody.angularVelocity = 0;
        _rigidBody.velocity = Vector2.zero;
        _previousSpeed = Vector2.zero;
        _destination = Vector2.zero;
        _execGotoCallBack();
    }

    public void OnControllerColliderHit (ControllerColliderHit hit){
        Debug.Log("Normal vector we collided at: " + hit.normal);
        // The angle in degrees between up and the contact normal is 0 on flat ground; MoveLeft and
        // MoveRight use it as the y force.
        myAng = Vector3.Angle(Vector3.up, hit.normal);
    }

    /// <summary>
    /// Touching an object named Berthelot or Francois stops this character.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.name == "Berthelot")
        {
            Stop();
        }
        if (col.gameObject.name == "Francois")
        {
            Stop();
        }
    }

    /// <summary>
    /// Drops a pending callback without sending it.
    /// </summary>
    public void RemoveCallback()
    {
        _callBackName = null;
        _callBackTarget = null;
    }
}
