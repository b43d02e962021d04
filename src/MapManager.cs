/*
 * Drives a map of cursors named "Cursor0" to "Cursor25", each with a matching "Active" highlight,
 * plus a "Flag" marker. Awake finds them by name and hides the highlights. Start wires the button
 * clicks, shows the highlight at indexCursorSelected and places the flag on the current level's
 * city. MenuManager reads indexCursorSelected to follow clicks and calls setCursor to mirror
 * timeline moves.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MapManager : MonoBehaviour
{
    public int indexCursorSelected = 0;
    private int _indexCurrent;
    private List<GameObject> _cursors = new List<GameObject>();
    private List<GameObject> _activeCursors = new List<GameObject>();
    private GameObject _cursorSelected;
    // Use this for initialization
    void Awake ()
    {
        // The inclusive bound gives 26 pairs, and list position i matches the number in the
        // object's name.
        for (int i = 0; i <= 25; i++)
        {
            _cursors.Add(GameObject.Find("Cursor" + (i)) );
            _activeCursors.Add(GameObject.Find("Cursor" + (i) + "Active"));
            _activeCursors[i].gameObject.SetActive(false);
        }
        _cursorSelected = GameObject.Find("Flag");
        
    }
    void Start()
    {
        for (int i = 0; i < _cursors.Count; i++)
        {
            int tmp = i;
            _cursors[i].GetComponent<Button>().onClick.AddListener(() => { actionfunc(tmp); });
        }

        _activeCursors[indexCursorSelected].gameObject.SetActive(true);

        if (LevelController.instance != null ) {
            string cityName = LevelController.instance.CityName;
            // The tutorial shares the Reims position on the map.
            if ( cityName == "Tuto" ) {
                cityName = "Reims";
            }
            _cursorSelected.transform.position = GameObject.Find(cityName).transform.position;
        } else {
            // Without a LevelController the flag goes to the "Azay" object.
            _cursorSelected.transform.position = GameObject.Find ("Azay").transform.position;
        }
    }

    /// <summary>
    /// Unlike a click, this also hides the newly selected plain cursor and shows the previous one
    /// again.
    /// </summary>
    public void setCursor(int index)
    {
        _activeCursors[indexCursorSelected].gameObject.SetActive(false);
        _cursors[indexCursorSelected].gameObject.SetActive(true);
        indexCursorSelected = index;
        _activeCursors[indexCursorSelected].gameObject.SetActive(true);
        _cursors[indexCursorSelected].gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update () {
        if (_indexCurrent != indexCursorSelected)
        {
        }

    }
    /// <summary>
    /// A click swaps the highlights and sets indexCursorSelected, but leaves the clicked plain
    /// cursor visible.
    /// </summary>
    void actionfunc(int i)
    {
        gameObject.GetComponent<AudioSource>().Play();
        _activeCursors[indexCursorSelected].gameObject.SetActive(false);
        _cursors[indexCursorSelected].gameObject.SetActive(true);
        indexCursorSelected = i;
        _activeCursors[i].gameObject.SetActive(true);
    }
}
