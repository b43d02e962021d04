using UnityEngine;

/// <summary>
/// Object, where an interactive object can be put.
/// Is good when the caller have a specif behaviour when an item receiver is used.
/// </summary>
public class ItemReceiver : MonoBehaviour {

	/// <summary>
	/// Raises the trigger enter 2D event.
	/// </summary>
	/// <param name="coll">Coll.</param>
	public void OnTriggerEnter2D ( Collider2D coll ){
		ItemCollector colliderCollector = coll.gameObject.GetComponent<ItemCollector>();
		if(colliderCollector)
		{
			//change the behaviour when the item receiver is used
			if(colliderCollector.HasItem())
			{
				// RemoveItem sends this callback itself, except for items flagged not for F1.
				CollectableItem ci = colliderCollector.RemoveItem();
				//execute the call back
				if(colliderCollector.HasItemNotForF1 && ci.callBackTarget != null && ci.callBackFunctionName != null)
				{
					ci.callBackTarget.SendMessage(ci.callBackFunctionName, ci.callBackParameters);
				}
			}
		}
	}

}
