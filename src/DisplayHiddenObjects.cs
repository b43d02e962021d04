/*
 * Binds five scene slots named HiddenObject1 to HiddenObject5 to a list of hidden-object records,
 * showing a found object's sprite and a placeholder otherwise. Clicking a slot hands that object's
 * photos to DisplayPhoto. setDependency must run before loadData and before any click, because
 * both read the found map and the photo display it supplies.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DisplayHiddenObjects : MonoBehaviour {

	private List<UnityEngine.GameObject> _hiddenObjectList = new List<GameObject>();

	private List<HiddenObject> _hiddenObjects;
	private Dictionary<string, bool> _find;

	private DisplayPhoto _displayPhoto;

	public bool isLoaded = false;

	private Sprite _sprite;

	// Use this for initialization
	void Awake () {

        for (int i = 1; i <= 5; i++)
        {
            _hiddenObjectList.Add(GameObject.Find("HiddenObject" + i.ToString()));
        }

		// The first slot's starting sprite becomes the placeholder for objects not yet found.
		_sprite = _hiddenObjectList[0].GetComponentInChildren<Image>().sprite;
	}

	void Start()
	{
        for (int i = 0; i < 5; i++)
        {
            // Copying the loop variable gives each lambda its own index; capturing i directly
            // would leave every listener holding the final value.
            int tmp = i;
            _hiddenObjectList[i].GetComponentInChildren<Button>().onClick.AddListener(() => actionfunc(tmp));
        }
	}

	public void setDependency(DisplayPhoto DP, Dictionary<string, bool> HO)
	{
		_displayPhoto = DP; 
		_find = HO;
	}

	public void loadData(List<HiddenObject> list)
	{
		_hiddenObjects = list;

        // The fifth slot is shown only when exactly five records are given.
        if (list.Count == 5)
        {
            _hiddenObjectList[4].SetActive(true);        
        }
        else
        {
            _hiddenObjectList[4].SetActive(false);
        }


        for (int i = 0; i<list.Count; i++)
		{
			if (_find.ContainsKey(_hiddenObjects[i].id))
			{
				if (_find[_hiddenObjects[i].id])
				{
					_hiddenObjectList[i].GetComponentInChildren<Image>().sprite = Resources.Load<Sprite>(_hiddenObjects[i].src);
                    int tmp = i;
                    _hiddenObjectList[i].GetComponentInChildren<Button>().onClick.AddListener(() => actionfunc(tmp));
				}
				else
				{
					_hiddenObjectList[i].GetComponentInChildren<Image>().sprite = _sprite;
					// Clearing the listeners makes an unfound slot do nothing when clicked.
					_hiddenObjectList[i].GetComponentInChildren<Button>().onClick.RemoveAllListeners();
				}
			}
			else
			{
				Debug.Log(_hiddenObjects[i].id+"is not in xml");
			}
        }
	}



	// Update is called once per frame
	void Update () {
	}

    private void actionfunc(int i)
    {
        this.gameObject.GetComponent<AudioSource>().Play();
        _displayPhoto.LoadPhotos(_hiddenObjects[i].photos);
        isLoaded = true;
    }
}
