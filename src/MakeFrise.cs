/*
 * Builds a horizontal timeline of date buttons inside a scrolling panel and slides the panel to
 * the selected date. LoadDate creates one button per date from the template and widens the panel
 * to fit them, with half-view margins at both ends. Buttons, the arrow methods or other scripts
 * request a date by writing indexFriseSelected. Update sees that it differs from _index and tweens
 * the panel there with iTween. isLoading is raised by button clicks and lowered by other scripts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MakeFrise : MonoBehaviour
{
    public GameObject dateTemplate;
    public GameObject panel;
    public bool isLoading;
    public int indexFriseSelected;
    private float _initWidth;
    private int _index;
    private int _indexMax;
    public float spaceBetweenButton = 100f;
    // Use this for initialization
    void Start ()
    {
        isLoading = false;
    }
	
	// Update is called once per frame
	void Update () {
	    // getIndex returns _index, so other scripts see the new index only once this block has
	    // run.
	    if ( _index != indexFriseSelected )
        {
            _index = indexFriseSelected;
            float initWidth = GetComponent<RectTransform>().rect.width;
            Vector3 positionPanel = panel.transform.localPosition;
            RectTransform rtPanel = panel.GetComponent<RectTransform>();
            // offsetFrise is the panel's scrollable overflow; for example, a view 800 wide and a
            // panel 2000 wide give 1200, and with 4 dates index 2 moves x to -600 before the
            // centering term below.
            float offsetFrise = rtPanel.rect.width - initWidth;

            float widthBtn = dateTemplate.GetComponent<RectTransform>().rect.width;
            positionPanel.x = -(_index * offsetFrise / _indexMax);
            positionPanel.x += -((spaceBetweenButton + initWidth + widthBtn)/2);


            Hashtable panelParam = new Hashtable();

            panelParam.Add("x", positionPanel.x);
            panelParam.Add("time", 1f);
            panelParam.Add("islocal", true);
            panelParam.Add("ignoretimescale", true);
            panelParam.Add("easetype", iTween.EaseType.easeInOutQuad);

            iTween.MoveTo(panel.gameObject, panelParam);
        }
	}
    
    public void LoadDate(string[] dateArray)
    {

        float initWidth = GetComponent<RectTransform>().rect.width;
        // The first button starts half the view width plus half a gap in, so the panel opens with
        // a margin before the first date.
        Vector3 positionOfNewButton = new Vector3(initWidth/2 +spaceBetweenButton/2, 0, 0); 
        _indexMax = dateArray.Length;
        // -1 differs from every valid index, so the next Update moves the panel even when
        // indexFriseSelected is still 0.
        _index = -1;
        for( int i = 0; i < dateArray.Length; i++)
        {
            GameObject newDate = (GameObject)Instantiate(dateTemplate);

            MenuFriseDate mfd = newDate.GetComponent<MenuFriseDate>();

            mfd.id = i;
            mfd.ChangeText(dateArray[i]);
            
            newDate.transform.position = positionOfNewButton;
            newDate.transform.SetParent(panel.transform, false);
            // Copies the loop variable so each click listener keeps its own index.
            int tmp = i;
            newDate.GetComponent<Button>().onClick.AddListener(() => { actionFunction(tmp); });
            if (i != dateArray.Length -1)
            {
                positionOfNewButton.x += (newDate.GetComponent<RectTransform>().rect.width + spaceBetweenButton);
            } else
            {
                // The last button adds the same half-view margin at the right end, and the running
                // x then becomes the panel width.
                positionOfNewButton.x += (newDate.GetComponent<RectTransform>().rect.width + initWidth/2 + spaceBetweenButton/2);
            }
        }
        RectTransform rtPanel = panel.GetComponent<RectTransform>();
        rtPanel.sizeDelta = new Vector2(positionOfNewButton.x, rtPanel.sizeDelta.y);
    }

    void actionFunction(int i)
    {
        indexFriseSelected = i;
        isLoading = true;
    }

    public int getIndex()
    {
        return _index;
    }

    void OnDestroy()
    {
        // Clears listeners on all child buttons, including the lambdas added in LoadDate.
        Button[] mfds = GetComponentsInChildren<Button>();
        foreach( Button mfd in mfds)
        {
            mfd.onClick.RemoveAllListeners();
        }

    }

    //functions to be called from pressing buttons
    public void clickRight() {
        // Moves stay within 0 to _indexMax - 1, and the click sound plays only when a move
        // happens.
        if (_index + 1 < _indexMax)
        {
            indexFriseSelected = _index + 1;
            gameObject.GetComponent<AudioSource>().Play();
        }
    }

    public void clickLeft()
    {
        if (_index - 1 >= 0)
        {
            indexFriseSelected = _index - 1;
            gameObject.GetComponent<AudioSource>().Play();
        }
    }
}
