/*
 * Turns the left mouse button into movement. Update only records press and release in _state, and
 * FixedUpdate acts on that state. A click released before timeTrigger sends the character to the
 * pointed spot through GotoPoint. Holding longer pushes it toward the pointer every physics step,
 * and releasing after such a hold stops it. Pointer positions come from raycasts against the
 * MouseCollider layer, and presses over UI do not start movement.
 */
using UnityEngine;

[RequireComponent (typeof(BoxCollider2D))]
public class MouseController : AInputController
{
    private const int STATE_NONE = 0;
    private const int STATE_DOWN = 1;
    private const int STATE_UP = 2;

    public BoxCollider2D MouseCollider;

    public float timeTrigger = 0.2f;

    private int _state = STATE_NONE;
    private float _mouseDownTimeStamp;
    private int _layerMask;
    private UnityEngine.EventSystems.EventSystem _eventSystem;
    private bool _moving = false;
    private int frameNumber = 0;

    public override void Start()
    {
        base.Start();
        _eventSystem = GameObject.Find("EventSystem").GetComponent<UnityEngine.EventSystems.EventSystem>();
        _layerMask = LayerMask.GetMask("MouseCollider");
    }

    void _OnMouseDown()
    {
        // The skip event is raised before the UI check, so it fires even for presses over UI.
        OnSkipAction();
        int pointerId = 0;
        if (_eventSystem.IsPointerOverGameObject(pointerId))
        {
          return;
        }
        _state = STATE_DOWN;
        // Realtime is used, so the hold time ignores Time.timeScale.
        _mouseDownTimeStamp = Time.realtimeSinceStartup;
    }

    void _OnMouseUp()
    {
        // Only a press that was taken is released, so an ignored press does nothing.
        if (_state == STATE_DOWN)
        {
            _state = STATE_UP;
        }
    }

    public void Update()
    {
        frameNumber++;
        if (Input.GetMouseButtonDown(0))
        {
            _OnMouseDown();
        }
        else if (Input.GetMouseButtonUp(0))
        {
            _OnMouseUp();
            _moving = false;
        }
    }

    public void FixedUpdate()
    {
        if (_state == STATE_UP)
        {
            // With timeTrigger 0.2, a release seen 0.15 s after the press walks to the point,
            // while one seen 0.5 s after it ends a hold with Stop.
            if (Time.realtimeSinceStartup - _mouseDownTimeStamp >= timeTrigger)
            {
                target.Stop();
            }
            else
            {
                _SetCharacterDestination();
            }

            _state = STATE_NONE;
        }
        else if (_state == STATE_DOWN)
        {
            if (Time.realtimeSinceStartup - _mouseDownTimeStamp >= timeTrigger)
            {
                // Only the first step of a hold kicks the character to initialSpeed; later steps
                // just add force.
                if (!_moving)
                {
                    _moving = true;
                    _MoveCharacter(true);
                }
                else
                {
                    _MoveCharacter(false);
                }
                
            }
        }
    }

    private void _MoveCharacter(bool initialMovement)
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit2D[] hitList = Physics2D.RaycastAll(ray.origin, ray.direction, 1000, _layerMask);
        if (hitList.Length > 0)
        {
            
            if (hitList.Length == 1)
            {
                RaycastHit2D hit = hitList[0];
                ValidHit(hit, initialMovement);
            }
            else
            {
                RaycastHit2D hit = hitList[0];
                ValidHit(hit, initialMovement);
            }
        }
        else
        {
            // No hit clears _moving, so the next hit starts again with an initial kick.
            _moving = false;
        }
    }

    private void ValidHit(RaycastHit2D hit, bool initialMovement)
    {
        // The pointer must be more than 2 units away to move. A character at x 5 with a hit at 9
        // gives dist -4 and moves right; within 2 units it stops.
        float dist = target.transform.position.x - hit.point.x;
        if(dist > 2 || dist < -2)
        {
            if (dist > 0)
            {
                target.MoveLeft(true, initialMovement);
            }
            else
            {
                target.MoveRight(true, initialMovement);
            }
        }
        else
        {
            _moving = false;
            target.Stop();
        }
    }

    public InteractiveObject GetInteractiveObject(RaycastHit2D[] hitList)
    {
        // Returns the first hit whose collider or one of its parents has an InteractiveObject.
        foreach(RaycastHit2D hit in hitList)
        {
            InteractiveObject interactiveObject = hit.collider.gameObject.GetComponentInParent<InteractiveObject>();
            if (interactiveObject != null)
            {
                return interactiveObject;
            }
        }
        return null;
    }

    private void _SetCharacterDestination()
    {

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit2D[] hitList = Physics2D.RaycastAll(ray.origin, ray.direction, 1000, _layerMask);
        if (hitList.Length > 0)
        {
            
            if (hitList.Length == 1)
            {
                target.GotoPoint(transform.TransformPoint(hitList[0].point));
            }
            else
            {

                // With several hits, a clickable interactive object among them cancels the walk.
                InteractiveObject hittedObject = GetInteractiveObject(hitList);
                if(hittedObject != null && hittedObject.Clickable)
                {
                    return;   
                }

                target.GotoPoint(transform.TransformPoint(hitList[0].point));
            }
        }
    }

    public override void OnControllerActivate()
    {
        MouseCollider.enabled = true;
    }

    public override void OnControllerDeactivate()
    {
        // Resetting the state keeps a press made before deactivation from being acted on later.
        _state = STATE_NONE;
        MouseCollider.enabled = false;
    }
}
