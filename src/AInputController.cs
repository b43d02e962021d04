/*
 * Base for components that turn input into calls on the Character in target, which InputManager
 * swaps through ChangeTarget; OnSkipAction raises a static event shared by every controller
 * instance.
 */
using UnityEngine;

[RequireComponent(typeof(Character))]
public abstract class AInputController : MonoBehaviour
{
    public Character target;

    public delegate void SkipAction();
    public static event SkipAction onSkipActionHandler;

    public virtual void Start()
    {

    }

    public void ChangeTarget(Character targetCharacter)
    {
        target = targetCharacter;
    }

    public virtual void OnControllerActivate() { }
    public virtual void OnControllerDeactivate() { }

    protected void OnSkipAction()
    {
        if (onSkipActionHandler != null)
        {
            onSkipActionHandler();
        }
    }
}
