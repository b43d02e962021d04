/*
 * Singleton holding a global isPaused flag; on first access, Instance creates a GameObject
 * carrying this component.
 */
using UnityEngine;

public class SceneControler : MonoBehaviour {
	
	static private SceneControler _instance = null;
	public bool isPaused;
	
	private SceneControler() {
	}
	
	static public SceneControler Instance{
		get{
			if(_instance == null){
				GameObject tmp = new GameObject("Default SceneControler");
				_instance = (SceneControler)tmp.AddComponent(typeof(SceneControler));
			}
			return _instance;
		}
	}
	
	void Start () {
		isPaused = false ;
	}
	
	void startPause(){
		isPaused= true ;	
	}

	
	void Update(){
	
	}
}
