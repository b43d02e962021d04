/*
 * Scene-persistent singleton that maps upper-cased tokens to localized strings read from
 * tab-separated text assets under local/<locale>/txt/. Instance creates the object, takes the
 * locale from DataManager's game data when it is available, and loads tuto.txt. LoadLanguage
 * merges more files into the same table, and the first file to define a token wins. ChangeLocal
 * discards the table and reloads tuto.txt for the new locale. Lookups upper-case the key, so
 * tokens match without regard to case.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;
using System.Linq;


public class TextManager : MonoBehaviour {

	private static TextManager _instance = null;

	private Hashtable _textTable;

	/// <summary>
	/// Default locale, used until Instance or ChangeLocal replaces it.
	/// </summary>
	private string _currentLocal = "fr_FR";
	private string _lastLocalLoaded = string.Empty;
	private bool _fileLoaded = false;

	private TextManager() {
	}

	static public TextManager Instance{
		get {
			if(TextManager._instance != null){
				return TextManager._instance;
			}
			else {
				var go = new GameObject("Default TextManager");
				TextManager._instance = go.AddComponent(typeof(TextManager)) as TextManager;
				if(DataManager.Instance != null 
				   && DataManager.Instance.GetGameData() != null )
					TextManager._instance._currentLocal = DataManager.Instance.GetGameData().Local;

				TextManager._instance.LoadLanguage("tuto.txt");
				DontDestroyOnLoad(go);
			}
			return TextManager._instance;
		}
	}

	public bool LoadLanguage(string filename) {
		string textname = "local/"+_currentLocal+"/txt/"+filename;
		Debug.Log ("actual tokens file : " + textname);
		TextAsset textAsset = (TextAsset)Resources.Load(textname, typeof(TextAsset));
		
		if (!textAsset) {
			Debug.Log(  textname + " file not found.");
			return false;
		}
		
		if(_textTable == null )
			_textTable = new Hashtable();
		
		StringReader strReader = new StringReader(textAsset.text);
		
		string token;
		string text;
		string line;
		string splitter = "\t";
		while ((line = strReader.ReadLine()) != null) {
			string[] temp = line.Split(splitter.ToCharArray());
			
			// Only lines holding exactly one tab are kept; blank lines and lines with extra tabs
			// are skipped.
			if(temp.Count() == 2){
				token = temp[0];
				text = temp[1];
				//rajoute seulement au dictionaire des token qui n'existent pas deja
				//éviten de rajoute les meme token de differents fichier textes
				if(!_textTable.ContainsKey(token.ToUpper())){
					_textTable.Add(token.ToUpper(), text);
				}
			}
		}
		strReader.Close();
		_fileLoaded = true;
		_lastLocalLoaded = _currentLocal;
		return true;
	}

	public bool ChangeLocal(string local){
		// Reloading is skipped only when the requested locale is the one already loaded.
		if (_fileLoaded && _lastLocalLoaded == local)
			return true;
		_fileLoaded = false;
		_currentLocal = local;
		_textTable = null;
		return LoadLanguage("tuto.txt");
	}

	public string GetText(string key) {
		string result = key;
		if(_textTable != null 
		   && (string)_textTable[key.ToUpper()] != null )
			result = (string)_textTable[key.ToUpper()];
		else
			Debug.LogError("Token Not Found :"+key);

		// A missing token returns the key itself. The two characters backslash and n from the file
		// become a space followed by a real newline.
		return result.Replace("\\n", " \n");
	}

	public ArrayList GetTexts(string key){
		ArrayList textArray = new ArrayList();
		int num = 0;
		while(true){
			// Collects KEY_0, KEY_1 and so on up to the first missing index; if none are found,
			// the plain KEY entry is added, even when it is null.
			string currentText = (string)_textTable[key.ToUpper() + "_" + num];
			if(currentText != null)
				textArray.Add(currentText);
			else
				break;
			num++;
		}
		if(textArray.Count==0){
			string currentText = (string)_textTable[key.ToUpper()];
			textArray.Add(currentText);
		}

		return textArray;
	}


	public bool IsFileLoaded(){
		return _fileLoaded;
	}

}
