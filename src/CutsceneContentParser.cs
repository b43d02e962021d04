/*
 * Builds a cutscene at scene start by loading two prefabs from Resources by name. The body goes
 * under this object and the text under CanvasText. The name is the city that SceneLoaderHandler is
 * about to load, falling back to DebugName when there is no loader or it returns null. The skip
 * buttons and ChangeLevel are called from the scene's UI.
 */
using UnityEngine;

public class CutsceneContentParser : MonoBehaviour {
	
	// To choose in inspector
	public string DebugName;
	
	public GameObject ButtonSkip;
	public GameObject ButtonShowSkip;
	public GameObject CanvasText;
	private GameObject _prefabToLoadInstance;
	private GameObject _prefabToLoadTextInstance;

	// Use this for initialization
	void Start () {

		string CutsceneName;
		if (SceneLoaderHandler.Instance) {
			CutsceneName = SceneLoaderHandler.Instance.GetCityToLoad();
			if ( CutsceneName == null) {
				CutsceneName = this.DebugName;
			}
		} else {
			CutsceneName = this.DebugName;
		}
	
		// The path is "Cutscene/Cutscene" plus the name, so "Reims" loads "Cutscene/CutsceneReims"
		// and "Cutscene/CutsceneReimsText". A missing prefab makes Resources.Load return null, and
		// Instantiate then throws.
		_prefabToLoadInstance = (GameObject)Instantiate(Resources.Load("Cutscene/Cutscene" + CutsceneName, typeof(GameObject)));
		_prefabToLoadInstance.transform.SetParent(this.transform);
		// SetParent keeps the world position by default, so the anchored position and scale are
		// reset afterwards to sit the prefab in its parent.
		_prefabToLoadInstance.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
		_prefabToLoadInstance.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

		_prefabToLoadTextInstance = (GameObject)Instantiate(Resources.Load("Cutscene/Cutscene" + CutsceneName + "Text", typeof(GameObject)));
		_prefabToLoadTextInstance.transform.SetParent(this.CanvasText.transform);
		// The text block gets a fixed offset inside the text canvas instead of the origin.
		_prefabToLoadTextInstance.GetComponent<RectTransform>().anchoredPosition = new Vector2(-472, -350);
		_prefabToLoadTextInstance.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
	}
	
	/// <summary>
	/// The first tap only reveals the real skip button.
	/// </summary>
	public void ShowSkip()
	{
		ButtonShowSkip.SetActive(false);
		ButtonSkip.SetActive(true);
	}
	
	public void ChangeLevel()
	{
		SceneLoaderHandler.Instance.CutsceneCompleted();
	}
}
