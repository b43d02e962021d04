/*
 * Extends FollowTarget with a reference to an inventory item object.
 */
using UnityEngine;

public class FollowerItem : FollowTarget {
	public GameObject inventoryItem;
}
