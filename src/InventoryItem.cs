/*
 * Tags an object as inventory content by name, with a UI Image reference.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryItem : MonoBehaviour {
	public Image image;
	public string itemName;
}
