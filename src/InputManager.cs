/*
 * Holds the active controller and character. Swapping either one stops the character first, then
 * hands the character to the controller.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    public AInputController controller;
    public Character character;
    
    void Start()
    {
    }

    void Update()
    {
    }

    public void ChangeTarget(Character pCharacter)
    {
        // The old character is stopped so it does not keep moving uncontrolled. The new one must
        // not be null, because Stop is called on it unconditionally.
        if (character != null)
            character.Stop();

        character = pCharacter;

        character.Stop();
        controller.ChangeTarget(character);
    }
    

    public void ChangeController(AInputController pController)
    {
        if (character != null)
            character.Stop();

        // The old controller's hook runs before the new one's activation.
        controller.OnControllerDeactivate();

        controller = pController;

        controller.OnControllerActivate();
        controller.ChangeTarget(character);
    }

    public void DesactivateControl()
    {
        controller.OnControllerDeactivate();
        // Disabling the component stops its Update calls; the deactivation hook runs first.
        controller.enabled = false;
    }

    public void ReactivateControl()
    {
        controller.OnControllerActivate();
        controller.enabled = true;
    }
}
