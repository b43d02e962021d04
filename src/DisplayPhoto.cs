/*
 * Shows a stack of photos built from a template and cycles through them on click, sliding the top
 * photo aside and sending it to the back with iTween. LoadPhotos rebuilds the stack. A click runs
 * _BeginMovePhoto, whose tween completion chains to _MiddleMovePhoto and then to _EndMovePhoto.
 * That last step sets _moved, and Update then advances the index and publishes the new front photo
 * in photoDisplaying with isNewPhoto set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class DisplayPhoto : MonoBehaviour
{
	public GameObject template;
	public Photo photoDisplaying;
	public bool isNewPhoto;

	/// <summary>
	/// Kept in stacking order: index 0 is the front photo and the last entry is the rearmost.
	/// </summary>
	private List<GameObject> _photoViews = new List<GameObject>();
	private List<Photo> _photoDatas;

	public int depth = 2;
	public int randomRotation = 30;

	private bool _moving;
	private bool _moved;
	private int _index;
	private float _posSaveX;

	// Use this for initialization
	void Start()
	{
		isNewPhoto = true;
		_index = 0;
		_moved = false;
		_moving = false;

        this.GetComponent<Button>().onClick.AddListener(() => actionfunc());
    }

	public void LoadPhotos( List<Photo> photosData)
	{
		for(int i=0; i<_photoViews.Count; i++)
		{
			Destroy(_photoViews[i]);
		}
		_photoViews.Clear();
		

		_photoDatas = photosData;

		Vector3 templatePos = new Vector3(0f, 0f, 0f);
		Vector3 templateRotation = new Vector3(0f, 0f, 0f);


		for (int i = 0; i < photosData.Count; i++)
		{
			var newObject = (GameObject)Instantiate(template);
			Image newStageImage = newObject.GetComponentInChildren<Image>();
			newStageImage.sprite = Resources.Load<Sprite>(_photoDatas[i].src);
			newObject.transform.SetParent(this.gameObject.transform, false);

			// The first photo, which ends up on top, stays straight; every other photo gets a
			// random tilt within plus or minus randomRotation degrees.
			if (i != 0)
				templateRotation.z = Random.Range(-randomRotation, randomRotation);

			newObject.transform.Rotate(templateRotation);
			newObject.name = newStageImage.sprite.name;

			// Making each new photo the first sibling draws it behind the earlier ones, so photo 0
			// ends up as the last sibling, in front.
			newObject.transform.SetAsFirstSibling();

			templatePos.z = templatePos.z + depth;
			_photoViews.Add(newObject);

		}

		_index = 0;

		// Requires at least one photo.
		photoDisplaying = _photoDatas[0];
		isNewPhoto = true;
	}


	// Update is called once per frame
	void Update () {
		if (_moved)
		{
			_index++;
			// With three photos the index runs 0, 1, 2, 0.
			_index = _index % _photoDatas.Count;
			_moved = false;

			isNewPhoto = true;
			photoDisplaying = _photoDatas[_index];
		}
	}

	private void actionfunc()
	{
		// The click is ignored while a move is running or when there is a single photo.
		if (!_moving && _photoDatas.Count>1)
		{
			_BeginMovePhoto(_photoViews[0]);
		}
	}
	
	void OnDestroy()
	{
		this.GetComponent<Button>().onClick.RemoveAllListeners();
	}

	private void _BeginMovePhoto(GameObject go)
	{
		this.gameObject.GetComponent<AudioSource>().Play();
		_moving = true;

		GameObject first = _photoViews[0];
		_photoViews.RemoveAt(0);
		// The top photo moves to the end of the list before tweening, so _photoViews[0] below is
		// already the next photo, which gets rotated straight.
		_photoViews.Insert(_photoViews.Count, first);

		Hashtable hash = new Hashtable();
		_posSaveX = go.transform.position.x;

		hash.Add("x", _posSaveX - 5);
		hash.Add("time", .3f);
		hash.Add("ignoretimescale", true);
		hash.Add("easetype", iTween.EaseType.easeInOutQuad);
		hash.Add("oncomplete", "_MiddleMovePhoto");
		hash.Add("oncompleteparams", go);
		hash.Add("oncompletetarget", this.gameObject);

		iTween.MoveTo(go.gameObject, hash);
		iTween.RotateTo(go.gameObject, iTween.Hash("z", Random.Range(-randomRotation, randomRotation), "time", 0.5f, "ignoretimescale", true));
		iTween.RotateTo(_photoViews[0].gameObject, iTween.Hash("z", 0, "time", 0.5f, "ignoretimescale", true));
	}

	private void _MiddleMovePhoto(GameObject go)
	{
		Hashtable hash = new Hashtable();
		hash.Add("x", _posSaveX);
		hash.Add("z", 0);
		hash.Add("time", .3f);
		hash.Add("ignoretimescale", true);
		hash.Add("easetype", iTween.EaseType.easeInOutQuad);
		for (int i = 0; i < _photoViews.Count; i++)
		{
			// Each view in turn becomes the first sibling, so after the loop the draw order
			// matches the list order, with the moved photo at the back.
			_photoViews[i].transform.SetAsFirstSibling();
			hash["z"] = i * 10;
			if (i == _photoViews.Count - 1)
			{
				hash.Add("oncomplete", "_EndMovePhoto");
				hash.Add("oncompleteparams", go);
				hash.Add("oncompletetarget", this.gameObject);
			}
			iTween.MoveTo(_photoViews[i], hash);
		}
	}

	private void _EndMovePhoto(GameObject go)
	{
		_moved = true;
		_moving = false;
	}

	public List<GameObject> HiddenObjectList
	{
		get
		{
			return _photoViews;
		}
	}
}
