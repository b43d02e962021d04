/*
 * Holds a collectable's name, the sprite object to reparent on pickup with its target parent and
 * local position, and an optional SendMessage callback; turning is forwarded to the sprite object.
 */
using UnityEngine;

/// <summary>
/// Collectable item.
/// </summary>
public class CollectableItem : MonoBehaviour {

	public string ItemName;

	public GameObject spriteRenderer;
	public Transform targetParent;
	public Vector3 targetPosition;
	public GameObject callBackTarget;
	public string callBackFunctionName;
	public GameObject callBackParameters;

	public virtual void TurnLeft()
	{
		if(spriteRenderer){
			// DontRequireReceiver means a sprite object without a TurnLeft handler is ignored
			// rather than logging an error.
			spriteRenderer.SendMessage("TurnLeft", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void TurnRight()
	{
		if(spriteRenderer){
			spriteRenderer.SendMessage("TurnRight", SendMessageOptions.DontRequireReceiver);
		}
	}
}
