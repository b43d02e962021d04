/*
 * Android startup screen that waits for the main OBB file reported by GooglePlayDownloader, offers
 * to fetch it when it is missing, and then loads the main menu scene. OnGUI reads the expansion
 * path on every GUI pass. It starts the loadLevel coroutine either at once, when the main OBB
 * already exists, or after the user presses the download button. loadLevel polls until the file
 * appears and then loads it through WWW, while Update copies the request's progress onto the
 * scrollbar. On success the next scene is loaded; on error the message is only logged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OBBDownloader : MonoBehaviour {
	/// <summary>
	/// Assigned by OnGUI before any coroutine starts; loadLevel reuses it for polling.
	/// </summary>
	private string expPath;
	private string logtxt;
	/// <summary>
	/// OnGUI runs several times per frame, so this flag limits the path logging and the automatic
	/// coroutine start to one pass.
	/// </summary>
	private bool alreadyLogged = false;
	/// <summary>
	/// Update reads _www only when this is set, and loadLevel checks it so a second running
	/// coroutine does not start another load.
	/// </summary>
	private bool downloadStarted = false;
	public UnityEngine.UI.Scrollbar scroll;
	private WWW _www;
	public Texture2D background;
	private PlayMakerFSM _fsm;
	private string nextScene = "scn_main_menu";
	// Use this for initialization
	void Awake () {
		_fsm = GetComponent<PlayMakerFSM>();
	}

	void Start () {
	
	}

	
	void log(string t) {
		logtxt = logtxt + t + "\n";
		print("MYLOG " + t);
	}
	
	void OnGUI() {
		GUI.backgroundColor = new Color(0,0,0);

		if (!GooglePlayDownloader.RunningOnAndroid()) {
			GUI.Label(new Rect(10, 10, Screen.width-10, 20), "Use GooglePlayDownloader only on Android device!");
			return;
		}

		expPath = GooglePlayDownloader.GetExpansionFilePath();
		if (expPath == null) {
			GUI.Label(new Rect(10, 10, Screen.width-10, 20), "External storage is not available!");
		}
		else {
			string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
			string patchPath = GooglePlayDownloader.GetPatchOBBPath(expPath);
			if (alreadyLogged == false) {
				alreadyLogged = true;
				log("expPath = " + expPath);
				log("Main = " + mainPath);
				// Logs the main path relative to expPath; for expPath "/a" and main "/a/main.obb"
				// this gives "/main.obb".
				log("Main = " + (mainPath != null ? mainPath.Substring(expPath.Length) : null));
				
				
				if (mainPath != null) 
				{
					StartCoroutine(loadLevel());			
				}
			}
			// Shown on every GUI pass while the file is missing; each click calls FetchOBB and
			// starts one more polling coroutine.
			if (mainPath == null) 
			{
				GUI.Label(new Rect(Screen.width - 600, Screen.height - 230, 430, 60) ,"The game needs to download 200MB of game content. It's recommanded to use WIFI connexion.");
				if (GUI.Button(new Rect(Screen.width - 500, Screen.height - 170, 250, 60), "Start Download !"))
				{
					GooglePlayDownloader.FetchOBB();

					StartCoroutine(loadLevel());
				}
			}
		}
	}

	void Update()
	{
		if (downloadStarted) 
		{
			log (" update loading = " + _www.progress);
			scroll.size = _www.progress;
		}
	}

	protected IEnumerator loadLevel()
	{
		string mainPath;
		// Polls every half second with no timeout until GetMainOBBPath returns a path.
		while (true) {
						yield return new WaitForSeconds (0.5f);
						mainPath = GooglePlayDownloader.GetMainOBBPath (expPath);
						
						log ("waiting mainPath " + mainPath);
						if (mainPath != null) {
								break;
						}
				}
		
		if (downloadStarted == false) 
		{
			downloadStarted = true; 
			string uri = "file://" + mainPath;
			log("downloading " + uri);
			
			_www = WWW.LoadFromCacheOrDownload(uri, 0);
			log ("start loading = " + _www.progress);
			scroll.size = _www.progress;
			
			// Suspends until the request finishes, whether it succeeds or fails.
			yield return _www;
			
			
			// The overloaded method to use here takes an extra version integer parameter.
			// This is used by AssetBundle for versioning.
			// Clients can use different versions to store multiple AssetBundles at a time.
			// For local file system, this integer is only used to create a different cache path for each version number.
			
			if (_www.error != null)
				log("wwww error "+_www.error); 
			
			else
				Application.LoadLevel (nextScene);
			
		}
	}
}
