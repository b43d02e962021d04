/*
 * After the menu fades in, offers the in-app popup to players who have not bought the game but
 * have completed the Reims "reims_int" stage. If game data is not ready yet, it retries through
 * OnDataInitialized.
 */
using UnityEngine;

public class MainMenuManager : MonoBehaviour {
    PopupManager popupManager;

    // Use this for initialization
    void Start () {
        popupManager = FindObjectOfType<PopupManager>();
    }

    void fadeInComplete()
    {
		//Redirect to menu ville ?
		if ( DataManager.Instance && DataManager.Instance.GetGameData() != null )
		{
			if ( !DataManager.Instance.GetGameData().GameBought )
			{
				if ( DataManager.Instance.GetGameData().GetStageDataByName("reims_int", DataManager.Instance.GetGameData().GetCityDataByName("Reims")).State == StageData.StageState.Completed )
				{
					int screenInch = 7;
					float diagonalWidth = Screen.width/Screen.dpi;
					float diagonalHeight = Screen.height/Screen.dpi;
					// The diagonal is truncated to whole inches; for example, 1536x2048 at 264 dpi
					// gives 5.8 and 7.8, so sqrt is about 9.7, truncated to 9, which chooses the
					// tablet popup.
					int finalInch = (int)Mathf.Sqrt(diagonalWidth*diagonalWidth + diagonalHeight*diagonalHeight);
					//tablette det
					if(finalInch >= screenInch)
					{
						popupManager.AddPopup("InAppPopupTablette");
					}
					else
					{
						popupManager.AddPopup("InAppPopupMobile");
					}
				}
			}
		}
		else
		{
			DataManager.OnDataInitialized += fadeInComplete;
		}
		
    }

	void OnDestroy()
	{
		DataManager.OnDataInitialized -= fadeInComplete;
	}
}
