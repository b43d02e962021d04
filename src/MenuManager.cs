/*
 * Runs a menu of pages read by XMLManager and keeps a map, a date timeline, a photo viewer and a
 * hidden-object panel on the same page index. Start gathers hidden-object flags from the save,
 * loads the text file if needed, fills the timeline with localized dates and picks the "Castle"
 * page whose name matches the current city. Update then watches the map cursor and the timeline
 * for a different index, syncs the other control and reloads the page. loadPage sets the title and
 * photos and shows hidden objects only for "Castle" pages.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MenuManager : MonoBehaviour
{
	public GameObject menuHiddenObjects;
	public GameObject menuPhotos;
	public GameObject menuTitle;
	public GameObject menuDescription;
	public GameObject menuFrise;
	public GameObject menuMap;
	public string filename;
	
	private int _index;
	
	private MakeFrise _makeFrise;
	private DisplayPhoto _displayPhoto;
	private Text _title;
	private Text _description;
	private DisplayHiddenObjects _displayHiddenObject;
	private List<Page> _pages;

	private XMLManager _XMLmgr;
	private TextManager _txtMgr;
	private MapManager _mapMgr;
	private bool _isDiplayingHiddenObject;
	private SceneControler _sceneController;


	/// <summary>
	/// Maps each hidden-object key to its found flag, gathered from all cities and stages.
	/// </summary>
	private Dictionary<string, bool> _hiddenObject;


	// Use this for initialization
	void Start()
	{
		_hiddenObject = new Dictionary<string, bool>();

		List<CityData> cityDataList = DataManager.Instance.GetGameData().CityDataList;

		for ( int i = 0; i < cityDataList.Count; i++ ) {
			for ( int j = 0; j < cityDataList[i].StageList.Count; j++ ) {
				foreach ( KeyValuePair<string, bool> kvp in cityDataList[i].StageList[j].HiddenObjects ) {
					// Dictionary.Add throws on a repeated key, so keys must be unique across all
					// stages.
					_hiddenObject.Add(kvp.Key, kvp.Value);
				}
			}
		}

		_txtMgr = TextManager.Instance;

		if (!_txtMgr.IsFileLoaded()) {
			_txtMgr.LoadLanguage(filename);
		}

		_sceneController = SceneControler.Instance;
		_XMLmgr = gameObject.GetComponent<XMLManager>();
		_pages = _XMLmgr.pages;
		_mapMgr = menuMap.GetComponent<MapManager>();
		_displayPhoto = menuPhotos.GetComponent<DisplayPhoto>();
		_displayHiddenObject = menuHiddenObjects.GetComponent<DisplayHiddenObjects>();
		_makeFrise = menuFrise.GetComponent<MakeFrise>();
		_title = menuTitle.GetComponent<Text>();
		_description = menuDescription.GetComponent<Text>();
		List<string> dateList = new List<string>();
		foreach ( Page p in _pages ) {
			dateList.Add(_txtMgr.GetText(p.date));
		}
		string cityName;
		if ( LevelController.instance != null ) {
			cityName = LevelController.instance.CityName;
			if ( cityName == "Tuto" ) {
				cityName = "Reims";
			}
		} else {
			cityName = "Azay";
		}
		Debug.Log("index1 = " + _index);
		// _index stays 0 when no "Castle" page matches the city name.
		for ( int i = 0; i < _pages.Count; i++ ) {
			if ( _pages[i].type == "Castle" ) {
				if ( _pages[i].name == cityName ) {
					Debug.Log("name = " + _pages[i].name);
					Debug.Log("index2 = " + _index);
					_index = i;
					
					break;
				}
			}

		}
		Debug.Log("index3 = " + _index);
		_makeFrise.LoadDate(dateList.ToArray());
		// Marks the starting date; this assumes the MenuFriseDate children are in page order.
		_makeFrise.GetComponentsInChildren<MenuFriseDate>()[_index].actived = true;

		_displayHiddenObject.setDependency(_displayPhoto, _hiddenObject);



		_makeFrise.isLoading = false;
		// MakeFrise's own Update then slides the timeline to this page.
		_makeFrise.indexFriseSelected = _index;
		
		loadPage();
	}

	void OnDestroy() {
		_sceneController.isPaused = false;
	}

	// Update is called once per frame
	void Update()
	{
		
		// A map click moves the timeline to the same page and reloads it.
		if ( _index != _mapMgr.indexCursorSelected )
		{
			_index = _mapMgr.indexCursorSelected;
			_displayHiddenObject.isLoaded = false;
			_makeFrise.isLoading = false;
			_makeFrise.indexFriseSelected = _index;
			
			
			loadPage();
		}
		
		
		// Catches timeline moves, and also reloads when a date click raised isLoading after the
		// hidden objects had loaded.
		if ( _index != _makeFrise.getIndex() || (_displayHiddenObject.isLoaded && _makeFrise.isLoading) )
		{
			_index = _makeFrise.getIndex();
			_displayHiddenObject.isLoaded = false;
			_makeFrise.isLoading = false;
			
			_mapMgr.setCursor(_index);
			loadPage ();
		}
		// The description follows the photo viewer whenever it reports a new photo.
		if ( _displayPhoto.isNewPhoto )
		{
			_description.text = _txtMgr.GetText(_displayPhoto.photoDisplaying.desc);
		}
	}

	private void loadPage()
	{
		Debug.Log("index loadPage " + _index);
		_title.text = _txtMgr.GetText(_pages[_index].title);
		_displayPhoto.LoadPhotos(_pages[_index].photos);
		_isDiplayingHiddenObject = false;
		if ( _pages[_index].type == "Castle" )
		{
			_mapMgr.setCursor(_index);


			// Rebuilt from the save each time a castle page loads, so objects found since Start
			// show up.
			_hiddenObject.Clear();
			List<CityData> cityDataList = DataManager.Instance.GetGameData().CityDataList;
			
			for ( int i = 0; i < cityDataList.Count; i++ ) {
				for ( int j = 0; j < cityDataList[i].StageList.Count; j++ ) {
					foreach ( KeyValuePair<string, bool> kvp in cityDataList[i].StageList[j].HiddenObjects ) {
						_hiddenObject.Add(kvp.Key, kvp.Value);
					}
				}
			}

			menuHiddenObjects.SetActive(true);
	    	_displayHiddenObject.loadData(_pages[_index].hiddenObjects);
			_isDiplayingHiddenObject = true;
		}
		else
        {
            menuHiddenObjects.SetActive(false);
        }
	}
}
