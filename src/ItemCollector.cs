using UnityEngine;

/// <summary>
/// Item collector.
/// needs an ItemReceiver on the character that has to collect item
/// </summary>
[RequireComponent(typeof(PlayMakerFSM))]
public class ItemCollector : MonoBehaviour {

	private CollectableItem _item;
	private PlayMakerFSM FSM;
	private Animator anim;
	public bool HasItemNotForF1;

	public void Start () {
		FSM = GetComponent<PlayMakerFSM>();
		anim = GetComponentInChildren<Animator>();
	}

	/// <summary>
	/// Adds the item to the container.
	/// </summary>
	/// <param name="collectableItem">Collectable item.</param>
	public void AddItem (GameObject collectableItem)
	{
		if(_item == null){
			//affect the new item
			_item = collectableItem.GetComponent<CollectableItem>();
			// The error is only logged; the trigger and renderer move below still run.
			if(_item == null){
				Debug.LogError("The given gameObject don't have a CollectableItem Component");
			}

			anim.SetTrigger ("take");
			_AddItemRenderer();

			//tell playmaker that an element is now in the container
			if(!HasItemNotForF1){
				FSM.FsmVariables.GetFsmBool("HaveObject").Value = true;
				FSM.SendEvent("ItemPickedUp");
			}
		}
	}

	/// <summary>
	/// flag the item as not for F1
	/// </summary>
	public void setHasItemNotForF1(){
		HasItemNotForF1 = true;
	}

	/// <summary>
	/// unflag the item as not for F1
	/// </summary>
	public void UnSetHasItemNotForF1(){
		HasItemNotForF1 = false;
	}

	/// <summary>
	/// return ture if the container has an item
	/// </summary>
	public bool HasItem ()
	{
		if(_item != null)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Remove the actual item in the ItemCollector
	/// </summary>
	/// <returns>CollectableItem.</returns>
	public CollectableItem RemoveItem ()
	{
		if(_item) {
			//copy the item
			CollectableItem temp = _item;
			// The callback is skipped for items flagged as not for F1.
			if(!HasItemNotForF1)
			{
				//get and execute the call back 
				if(_item.callBackTarget != null && _item.callBackFunctionName != null)
				{
					_item.callBackTarget.SendMessage(_item.callBackFunctionName, _item.callBackParameters);
				}
			}
			//remove it
			_RemoveItemRenderer();
			
			//change the FSM state and var
			FSM.FsmVariables.GetFsmBool("HaveObject").Value = false;
			
			_item = null;
			return temp;
		}
		return null;
	}

	/// <summary>
	/// Add the item renderer.
	/// </summary>
	private void _AddItemRenderer ()
	{
		// When facing left (y near 180) the collector is briefly turned to 0 so the item is placed
		// in unrotated space, then turned back.
		if(Mathf.Abs(transform.eulerAngles.y - 180)<0.1){
			Vector3 euler = transform.eulerAngles;
			euler.y = 0;
			transform.eulerAngles = euler;
			_item.spriteRenderer.transform.SetParent(_item.targetParent, true);
			_item.spriteRenderer.transform.localPosition = _item.targetPosition;
			euler.y = 180;
			transform.eulerAngles = euler;
		}else{	
			_item.spriteRenderer.transform.SetParent(_item.targetParent, true);
			_item.spriteRenderer.transform.localPosition = _item.targetPosition;
		}
	}

	/// <summary>
	/// turn the item in the right orientation
	/// </summary>
	public void TurnRight(){
		if(_item){
			_item.TurnRight();
		}
	}
	/// <summary>
	/// turn the item in the opposite orientation
	/// </summary>
	public void TurnLeft(){
		if(_item){
			_item.TurnLeft();
		}
	}

	/// <summary>
	/// Remove the item renderer.
	/// </summary>
	private void _RemoveItemRenderer ()
	{
		// Only the carried sprite is destroyed; the CollectableItem itself is returned to the
		// caller.
		Destroy(_item.spriteRenderer);
	}

}
