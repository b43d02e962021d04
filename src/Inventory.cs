/*
 * Extends the base name-keyed item list with feedback: a successful add or remove fires the "take"
 * animator trigger, plays a sound, moves the item's object into or out of a graphic container, and
 * an add also flags the pickup in the level controller's PlayMaker FSM. Start must call base.Start
 * first so the list exists before any add. An animated removal hands the object to a tween chain
 * whose final callback, RemoveItem, destroys it, while RemoveItemByNameNoAnim destroys it at once.
 */
using UnityEngine;

/// <summary>
/// Inventory.
/// </summary>
public class Inventory : AInventory {

	PlayMakerFSM _levelFSM;
	public GameObject graphic;
	public Animator Animator;

	private AudioSource _audio;
	public AudioClip ClipTake;
	public AudioClip ClipGive;

	/// <summary>
	/// Start this instance.
	/// </summary>
	public void Start () {
		base.Start();
		
		// A scene object named LevelController carrying a PlayMakerFSM must exist when this Start
		// runs.
		_levelFSM = GameObject.Find("LevelController").GetComponent<PlayMakerFSM>();
		_audio = GetComponent<AudioSource>();

		if(graphic == null)
		{
			graphic = GameObject.Find("GraphicInventory");
		}


		// Empties whatever children the container has at start; Destroy is deferred to the end of
		// the frame, so the children are still enumerable during the loop.
		foreach(Transform child in graphic.transform){
			Destroy(child.gameObject);
		}
	}

	/// <summary>
	/// Adds the item.
	/// </summary>
	/// <returns><c>true</c>, if item was added, <c>false</c> otherwise.</returns>
	/// <param name="item">Item.</param>
	public override bool AddItem(GameObject item)
	{
		if(base.AddItem(item))
		{
			Animator.SetTrigger("take");
			_audio.Stop();
			_audio.clip = ClipTake;
			_audio.Play();
			AddItemRenderer(item);

			// The FSM must declare a bool named after the item object plus "Grabbed", e.g. an
			// object named Key needs KeyGrabbed.
			_levelFSM.FsmVariables.GetFsmBool(item.name+"Grabbed").Value = true;
			return true;
		}else{
			return false;
		}

		
	}

	public override InventoryItem RemoveItemByName(string itemName)
	{
		InventoryItem res = base.RemoveItemByName(itemName);
		if(res != null)
		{
			// Removal reuses the "take" trigger but plays ClipGive instead of ClipTake.
			Animator.SetTrigger ("take");
			_audio.Stop();
			_audio.clip = ClipGive;
			_audio.Play();
			RemoveItemRenderer(res);

			return res;
		}
		
		return null;
	}

	public void RemoveItemByNameNoAnim(string itemName)
	{
		InventoryItem res = base.RemoveItemByName(itemName);
		if(res != null)
		{
			// Destroys the object immediately, with no sound, trigger or tweens.
			RemoveItem(res);
		}
	}

	
	/// <summary>
	/// Adds the item renderer.
	/// </summary>
	private void AddItemRenderer(GameObject inventoryItem)
	{
		inventoryItem.transform.SetParent(graphic.transform, false);
		inventoryItem.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
		// Scales from 0.1 up to 1.3 over 0.8 s, then the next tween, delayed 0.8 s, settles it at
		// 1 over 0.2 s, giving a one-second pop.
		iTween.ScaleTo(inventoryItem.gameObject, iTween.Hash("scale",new Vector3(1.3f,1.3f,1f), "time", 0.8, "easeType", iTween.EaseType.easeInQuint));
		iTween.ScaleTo(inventoryItem.gameObject, iTween.Hash("scale",new Vector3(1f,1f,1f), "time", 0.2, "easeType", iTween.EaseType.easeInCirc,"delay",0.8));		
			
	}
	
	/// <summary>
	/// Removes the item renderer.
	/// </summary>
	private void RemoveItemRenderer(InventoryItem inventoryItem)
	{
		// Makes sure the object is active so the tweens below can run on it.
		inventoryItem.gameObject.SetActive(true);

		GameObject emptyInventoryCenter= GameObject.Find("EmptyInventoryCenter");
		// worldPositionStays true keeps its on-screen spot, so the move tween can slide it from
		// there to the center's local origin.
		inventoryItem.transform.SetParent(emptyInventoryCenter.transform,true);
		
		GameObject obj = inventoryItem.gameObject;
		
		iTween.MoveTo(obj, iTween.Hash("x",0f, "y",0f, "islocal", true, "time", 1f, "easeType", iTween.EaseType.easeInBack));
		iTween.ScaleTo(obj, iTween.Hash("scale",new Vector3(2f,2f,2f), "time", 1f, "delay",1f, "easeType", iTween.EaseType.easeInCubic));
		// Timeline: slide to the center from 0 to 1 s, grow to 2x from 1 to 2 s, shrink to zero
		// from 2 to 2.3 s, then iTween calls RemoveItem on this object with the item as parameter.
		iTween.ScaleTo(obj, iTween.Hash("scale",new Vector3(0f,0f,0f), "time", 0.3f, "delay",2f, "easeType", iTween.EaseType.easeInBack,"oncomplete","RemoveItem","oncompletetarget",gameObject,"oncompleteparams",inventoryItem));
	}
	
	/// <summary>
	/// Public so iTween's oncomplete can reach it by name.
	/// </summary>
	public void RemoveItem(InventoryItem inventoryItem)
	{
		inventoryItem.gameObject.SetActive(true);
		Destroy(inventoryItem.gameObject);
	}
}
