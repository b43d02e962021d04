/*
 * Creates sprite objects for a hidden-object list, stacks them downward under this object with a
 * small random tilt, and keeps them in HiddenObjectList.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MakeHiddenObjects : MonoBehaviour
{
    public string[] imgPathArray = new string[8];
    public int randomRotation = 15;
    private List<GameObject> hiddenObjectList = new List<GameObject>();

    // Use this for initialization
    void Start ()
    {
    }
	public void LoadHiddenObjects(string[] pathArray)
    {
        // A null argument reuses the inspector array; any other array replaces it.
        if (pathArray == null)
        {
            pathArray = imgPathArray;
        }
        else
        {
            imgPathArray = pathArray;
        }
        Vector3 positionOfDisplayObject = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 0);
		Vector3 rotationObject = new Vector3(0, 0, 0);
        for( int i = 0; i < pathArray.Length; i++)
        {
            var currentHiddenObject = new GameObject();
            currentHiddenObject.AddComponent<SpriteRenderer>();
			// Textures load by position as "img/01", "img/02" and so on, so the array sets how
			// many are made and its strings are not read here.
			Texture2D texture = (Texture2D)Resources.Load("img/0" + (i+1));
            Rect sizeOfSprite = new Rect(0, 0, texture.width, texture.height);
            SpriteRenderer sr = currentHiddenObject.GetComponent<SpriteRenderer>();
            sr.sprite = Sprite.Create(texture, sizeOfSprite, new Vector2(0.5f, 0.5f));
            currentHiddenObject.transform.parent = gameObject.transform;
            currentHiddenObject.transform.position = positionOfDisplayObject;
			// The int overload of Random.Range excludes the upper bound, so with 15 the tilt is
			// -15 to 14 degrees.
			rotationObject.z = Random.Range(-randomRotation, randomRotation);
            currentHiddenObject.transform.Rotate(rotationObject);
            currentHiddenObject.name = texture.name;
            // Each following sprite sits 10 units lower and 10 units further along z.
            positionOfDisplayObject.y -= 10;
            positionOfDisplayObject.z += 10;
            // The list is never cleared here, so repeated calls append to it.
            hiddenObjectList.Add(currentHiddenObject);
        }
    }



	public List<GameObject> HiddenObjectList {
		get {
			return hiddenObjectList;
		}
	}
}
