/*
 * Sets up the city map buttons from saved game data, and waits for DataManager's OnDataInitialized
 * event when the data is not ready in Start. Each city record is matched by name to a child
 * CityButton. That button is then locked or unlocked and wired to move the flag or show the
 * blocked popup. The last unlocked city in list order becomes last played and gets the flag. Once
 * the game is bought, the buy icons and the buy button are hidden.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CityButtonInitiliazer : MonoBehaviour {
    private List<CityButton> _buttonList; 

    public GameObject Flag;
    public GameObject BuyButton;
    public GameObject BlockedPopup;

    private void Awake()
    {
        // Collected once in Awake so that InitButtons, UpdateInAppVisibility and OnDestroy all
        // work on the same buttons.
        _buttonList = new List<CityButton>(gameObject.GetComponentsInChildren<CityButton>());
    }

    // Use this for initialization
    void Start () {
        if (DataManager.Instance && DataManager.Instance.GetGameData() != null)
            InitButtons();
        else
            DataManager.OnDataInitialized += InitButtons;
    }
	
	public void InitButtons()
    {
        CityButton.ResetSelectedCity();
        // Unsubscribing here makes the deferred call run only once; removing a handler that was
        // never added has no effect.
        DataManager.OnDataInitialized -= InitButtons;

        GameData gameData = DataManager.Instance.GetGameData();
        
        List<StageData> allStageData = gameData.GetAllStageData();

        CityButton buttonPlayed = null;

        foreach (CityData cityData in gameData.CityDataList)
        {
            foreach (CityButton button in _buttonList)
            {
                if (cityData.Name == button.CityName)
                {
                    // NotUnlocked means locked; any other state is unlocked.
                    if (cityData.State == CityData.CityState.NotUnlocked)
                    {
                        button.SetState(CityButton.ButtonState.LOCKED);
                    }
                    else
                    {
                        button.SetState(CityButton.ButtonState.UNLOCKED);
                        // Overwritten on every unlocked match, so it ends as the last unlocked
                        // city in CityDataList order; for example, A and B unlocked with C
                        // NotUnlocked gives B.
                        buttonPlayed = button;
                    }
                    button.OnClicked += ChangeFlagPosition;
                    button.OnBlockedCity += CityBlockClicked;
                    break;
                }
            }
        }

        buttonPlayed.SetState(CityButton.ButtonState.LAST_PLAYED);
        ChangeFlagPosition(buttonPlayed.LinkedIcon);

        UpdateInAppVisibility();
    }

    public void UpdateInAppVisibility()
    {

        if (DataManager.Instance != null && DataManager.Instance.GetGameData() != null)
        {
            if(DataManager.Instance.GetGameData().GameBought)
            {
                foreach (CityButton button in _buttonList)
                {
                    button.RemoveBuyIcon();
                }
            }

            if(DataManager.Instance.GetGameData().GameBought && BuyButton)
            {
                BuyButton.SetActive(false);
            }
            
        }
        else
        {
            DataManager.OnDataInitialized += UpdateInAppVisibility;
        }
    }

    public void OnDestroy()
    {
        foreach (CityButton button in _buttonList)
        {
            button.OnClicked -= ChangeFlagPosition;
        }
        DataManager.OnDataInitialized -= UpdateInAppVisibility;
        DataManager.OnDataInitialized -= InitButtons;
    }
    private void ChangeFlagPosition(CityMapIcon linkedIcon)
    {
        Flag.transform.position = linkedIcon.transform.position;
        // Selecting a city closes the blocked popup when its animator's base layer is in the
        // PanelResetSave_show state.
        if (BlockedPopup.GetComponentInChildren<Animator>().GetCurrentAnimatorStateInfo(0).nameHash == Animator.StringToHash("Base Layer.PanelResetSave_show"))
        {
            BlockedPopup.GetComponentInChildren<Animator>().SetTrigger("hide");
        }
    }

    private void CityBlockClicked(CityMapIcon nullItem)
    {
        // Raised by a last-played city whose scene failed to load.
        BlockedPopup.GetComponentInChildren<Animator>().SetTrigger("show");
    }
}
