/*
 * Saves the new locale, then refreshes the scene's UIDynamicText components, but only when
 * TextManager accepts the change.
 */
using UnityEngine;

public class LangManager : MonoBehaviour {

	public void ChangeLang(string lang) {
		UIDynamicText[] arrayTextLang = FindObjectsOfType<UIDynamicText>();
		
		DataManager.Instance.GetGameData().Local = lang;
		DataManager.Instance.SaveData();

		if ( TextManager.Instance.ChangeLocal(lang) ) {
			foreach ( UIDynamicText udt in arrayTextLang ) {
				udt.UpdateText ();
			}
		}
	}
}
