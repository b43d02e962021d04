using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A inventory.
/// </summary>
public abstract class AInventory : MonoBehaviour 
{
	protected List<InventoryItem> itemList;

	/// <summary>
	/// Start this instance.
	/// </summary>
	public virtual void Start()
	{
		itemList = new List<InventoryItem>();
	}
	
	/// <summary>
	/// Adds the item.
	/// </summary>
	/// <returns><c>true</c>, if item was added, <c>false</c> otherwise.</returns>
	/// <param name="item">Item.</param>
	public virtual bool AddItem(GameObject item)
	{
		InventoryItem inventoryItem = item.GetComponent<InventoryItem>();
		if(inventoryItem != null)
		{
			foreach(InventoryItem i in itemList)
			{
				// Duplicates are rejected by itemName, not by object identity.
				if(i.itemName == inventoryItem.itemName)
				{
					Debug.LogError("This item : "+i.itemName+" is already in the inventory");
					return false;
				}
			}
			itemList.Add(inventoryItem);
			return true;
		}
		else
		{
			Debug.LogError("This game object : "+item+" haven't a InventoryItem Component.");
			return false;
		}
	}

	/// <summary>
	/// Gets the size.
	/// </summary>
	/// <returns>The size.</returns>
	public int GetSize()
	{
		return itemList.Count;
	}
	
	public virtual InventoryItem RemoveItemByName(string pItemName)
	{
		foreach(InventoryItem i in itemList)
		{
			if(i.itemName == pItemName)
			{
				// Returns straight after removing, so changing the list inside the foreach does
				// not break iteration.
				itemList.Remove(i);
				return i;
			}
		}
		
		return null;
	}
}
