/*
 * Each test starts a menu scene through Play.Start or Host.Start with a fresh data folder and
 * drives it with typed commands such as send, click, wait and load. It then reads the scene's
 * objects, FSM event lists, Engine.Log and the save. Restarting with Play.Data reuses the folder
 * Play.Start made, which is how the tests check what the next start reads.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The menu scenes' jobs, driven by the example's commands.
public class MenuTests
{
	/// <summary>
	/// Looks only among the direct children of the named object, since enumerating a Transform
	/// yields its children; Single throws unless exactly one child has that name.
	/// </summary>
	static Transform Child(string parent, string name) { return Host.Find(parent).transform.Cast<Transform>().Single(t => t.name == name); }

	[Fact]
	public void ThePreloaderAnswersDataLoadedOnceTheDataIsThere()
	{
		Play.Start("scn_preloader");
		// Exactly one event is expected, so a repeated DATA_LOADED would fail.
		Assert.Equal(new[] { "DATA_LOADED" }, Play.Get<PlayMakerFSM>("Preloader").Events);
	}

	[Fact]
	public void TheObbScreenDownloadsTheExpansionFileOnAndroidOnly()
	{
		// Without --android the screen only shows its warning label; with --android it offers the
		// download, and one second after the click the main menu is loaded.
		Host.Start("--data", DataTests.NewDataFolder(), "scn_obb");
		Play.Run("frames 1");
		Assert.Contains("Use GooglePlayDownloader only on Android device!", Engine.GuiLabels);

		Host.Start("--data", DataTests.NewDataFolder(), "--android", "scn_obb");
		Play.Run("frames 1");
		Assert.Contains("Start Download !", Engine.GuiLabels);
		Play.Run("click Start Download !", "wait 1");
		Assert.Equal("scn_main_menu", Application.loadedLevelName);
	}

	[Fact]
	public void MusicOffIsSavedAndRestoredAtTheNextStart()
	{
		Play.Start("scn_main_menu");
		Play.Run("send GameManager setIsMusicOn false");
		Assert.Equal(0f, AudioListener.volume);

		// Sending HandleFirstDataLoad on the reused folder reads the save before the main menu
		// loads, so the volume of 0 here comes from the saved setting.
		Host.Start("--data", Play.Data, "scn_preloader");
		Play.Run("send Preloader HandleFirstDataLoad", "load scn_main_menu");
		Assert.Equal(0f, AudioListener.volume);
		Assert.Contains("GAME_DATA_UPDATED", Play.Get<PlayMakerFSM>("MusicToggle").Events);
	}

	[Fact]
	public void ChangingTheLanguageSavesItAndRewritesTheTexts()
	{
		Play.Start("scn_main_menu");
		Assert.Equal("Les aventures de Francois et Spark", Play.Get<Text>("Title").text);

		Play.Run("send LangManager ChangeLang en_US");
		Assert.Equal("The adventures of Francois and Spark", Play.Get<Text>("Title").text);
		Assert.Equal("en_US", Play.Save.Local);
		Assert.Equal("no_such_token", TextManager.Instance.GetText("no_such_token"));
		// A locale with no file, then back to the one that was loaded.
		Play.Run("send LangManager ChangeLang xx_XX", "send LangManager ChangeLang en_US");
		Assert.Equal("The adventures of Francois and Spark", Play.Get<Text>("Title").text);
		// A first start on a system language other than the three gets en_US.
		Play.Start("scn_main_menu", null, "--lang", "German");
		Assert.Equal("The adventures of Francois and Spark", Play.Get<Text>("Title").text);
		Assert.Equal("en_US", Play.Save.Local);
	}

	[Fact]
	public void TheResetButtonKeepsPurchaseMusicAndLanguage()
	{
		// The save is prepared before the menu loads: Reims is unlocked after Tuto, one Reims item
		// is found, the full game is bought through the store's test hook, music is off and
		// Spanish is chosen.
		Play.Start("scn_main_menu", data => { data.UnlockNextCity("Tuto"); data.HiddenObjectFound("reims_item_1", "Reims", "reims_ext"); Soomla.Store.StoreEvents.RaisePurchaseForTest("full_game"); data.MusicIsOn = false; data.Local = "es_ES"; });
		Play.Run("send ResetDataAccess ResetData");
		Assert.Equal(CityData.CityState.NotUnlocked, Play.Save.GetCityDataByName("Reims").State);
		Assert.False(Play.Save.GetStageDataByName("reims_ext", Play.Save.GetCityDataByName("Reims")).HiddenObjects["reims_item_1"]);
		Assert.True(Play.Save.GameBought);
		Assert.False(Play.Save.MusicIsOn);
		Assert.Equal("es_ES", Play.Save.Local);
		// What the reset saved is what the next start reads.
		Host.Start("--data", Play.Data, "scn_preloader");
		Assert.True(DataManager.Instance.GetGameData().GameBought);
		Assert.Equal(CityData.CityState.NotUnlocked, DataManager.Instance.GetGameData().GetCityDataByName("Reims").State);
	}

	[Fact]
	public void TheTownMapFollowsTheSaveAndTheClicks()
	{
		// If is unlocked by hand beyond Reims, so it is the last-played town and holds the flag at
		// the start.
		Play.Start("scn_main_menu", data => { data.UnlockNextCity("Tuto"); data.GetCityDataByName("If").State = CityData.CityState.Unlocked; });
		Assert.Equal(CityButton.ButtonState.LOCKED, Play.Get<CityButton>("AngersButton")._state);
		Assert.Equal(CityButton.ButtonState.LAST_PLAYED, Play.Get<CityButton>("IfButton")._state);
		Assert.Equal(Host.Find("IfIcon").transform.position, Host.Find("Flag").transform.position);

		// Clicking the flagged town opens the reset-save panel. Choosing another town hides the
		// panel, moves the flag and turns If back to UNLOCKED, and a second click on the chosen
		// town loads scn_loader.
		Play.Run("click IfButton");
		Assert.Equal("PanelResetSave_show", Play.Get<Animator>("Panel").State);
		Play.Run("click ReimsButton");
		Assert.Equal("PanelResetSave_hide", Play.Get<Animator>("Panel").State);
		Assert.Equal(Host.Find("ReimsIcon").transform.position, Host.Find("Flag").transform.position);
		Assert.Equal(CityButton.ButtonState.UNLOCKED, Play.Get<CityButton>("IfButton")._state);
		Assert.True(Child("ReimsIcon", "Reims_in").gameObject.activeSelf);
		Assert.True(Child("AngersIcon", "Angers_out").gameObject.activeSelf);
		Play.Run("click ReimsButton");
		Assert.Equal("scn_loader", Application.loadedLevelName);
	}

	[Fact]
	public void TheCutsceneShowsItsTextsWithTheLanguagesVoice()
	{
		Play.Start("scn_main_menu", data => data.Local = "es_ES");
		// With Spanish saved, the Tuto cutscene's line must read in Spanish while the main
		// camera's AudioSource plays a one-second clip.
		Play.Run("click TutoButton", "wait 3");
		Play.Run("send CutsceneTuto(Clone) ShowText cutscene_tuto_1");
		Assert.Equal("Francois y Spark llegan a Tuto.", Host.Find("CutsceneTuto(Clone)").GetComponentInChildren<Text>().text);
		AudioSource voice = Play.Get<AudioSource>("MainCamera");
		Assert.True(voice.isPlaying);
		Assert.Equal(1f, voice.clip.length);

		Play.Run("send CutsceneTuto(Clone) EndAnimation");
		Assert.Contains("CUTSCENE/CUTSCENE_FADE_OUT", Play.Get<PlayMakerFSM>("LevelManagerCutscene").Events);
		Play.Run("click ButtonShowSkip");
		Assert.False(Host.Find("ButtonShowSkip").activeSelf);
		Assert.True(Host.Find("ButtonSkip").activeSelf);

		// Played alone, before any data is loaded, it speaks with the default language's voice.
		Host.Start("--data", DataTests.NewDataFolder(), "scn_cutscene");
		Play.Run("frames 1", "send CutsceneReims(Clone) ShowText cutscene_reims_1");
		Assert.True(Play.Get<AudioSource>("MainCamera").isPlaying);
	}

	// The parental gate's button holding the sum, or one that does not.
	static string GateAnswer(bool right)
	{
		// TextOp holds a sum such as "3 + 4", so splitting on spaces gives the operands at 0 and 2
		// and a total of "7". The first of the three buttons whose label matches, or differs when
		// right is false, is returned, e.g. ParentalGateAnswer2, and First throws if none
		// qualifies.
		string[] sum = Play.Get<Text>("TextOp").text.Split(' ');
		string total = (int.Parse(sum[0]) + int.Parse(sum[2])).ToString();
		return "ParentalGateAnswer" + Enumerable.Range(1, 3).First(i => (Host.Find("ParentalGateAnswer" + i).GetComponentInChildren<Text>().text == total) == right);
	}

	[Fact]
	public void ThePurchasePopupPassesTheParentalGateAndTheStoreAnswersUnpaid()
	{
		// With reims_int completed, fadeInComplete shows the tablet popup with no price yet, the
		// click blocker on and the flag hidden.
		Play.Start("scn_main_menu", data => data.ChangeStageState(StageData.StageState.Completed, "Reims", "reims_int"));
		Play.Run("send MainMenu fadeInComplete");
		Assert.Equal("show", Play.Get<Animator>("InAppPopupTablette").State);
		Assert.False(Host.Find("PriceContainer").activeSelf);
		Assert.True(Host.Find("ClickBlocker").activeSelf);
		Assert.False(Host.Find("Flag").activeSelf);

		Play.Run("click InAppPopupTabletteBuy");
		// A wrong gate answer must reach no store call. The right one logs a purchase, but the
		// store answers unpaid, so GameBought stays false.
		Play.Run("click " + GateAnswer(false));
		Assert.DoesNotContain(Engine.Log, line => line.StartsWith("Store:"));

		Play.Run("click InAppPopupTabletteBuy");
		Play.Run("click " + GateAnswer(true));
		Assert.Contains(Engine.Log, line => line.StartsWith("Store: purchase of full_game"));
		Assert.False(Play.Save.GameBought);

		Play.Run("click InAppPopupTabletteClose");
		Assert.True(Host.Find("Flag").activeSelf);
		Assert.False(Host.Find("ClickBlocker").activeSelf);

		// GamePrice is static, so it is set back to null after the check to keep it out of later
		// tests.
		StoreManager.GamePrice = "2,99 €";
		Play.Run("send MainMenu fadeInComplete");
		Assert.Equal("2,99 €", Play.Get<Text>("Price").text);
		StoreManager.GamePrice = null;
	}

	[Fact]
	public void OnASmallScreenThePurchasePopupIsTheMobileOne()
	{
		// The three numbers after --screen give a small screen, which must bring up the mobile
		// popup instead of the tablet one.
		Play.Start("scn_main_menu", data => data.ChangeStageState(StageData.StageState.Completed, "Reims", "reims_int"), "--screen", "480", "320", "160");
		Play.Run("send MainMenu fadeInComplete");
		Assert.Equal("show", Play.Get<Animator>("InAppPopupMobile").State);
	}

	[Fact]
	public void TheRestoreButtonShowsTheStoresAnswer()
	{
		Play.Start("scn_main_menu");
		// Loading shows while the restore is pending and is replaced after two seconds by the
		// confirmation and its message.
		Play.Run("click RestoreButton");
		Assert.True(Host.Find("Loading").activeSelf);
		Play.Run("wait 2");
		Assert.False(Host.Find("Loading").activeSelf);
		Assert.True(Host.Find("ResetSaveOk").activeSelf);
		Assert.Equal("Vos achats sont restaurés.", Play.Get<Text>("Message").text);
	}

	[Fact]
	public void TheQuitPopupTellsTheMenusFsmTheAnswer()
	{
		Play.Start("scn_main_menu");
		// The cancel must reach MainMenu's FSM as NO before the validation arrives as YES, and the
		// popup must end hidden with clicks unblocked.
		Play.Run("send PopupManager AddPopup QuitPopup", "send QuitPopup PopupCanceled");
		Play.Run("send PopupManager AddPopup QuitPopup", "send QuitPopup PopupValidated");
		Assert.Equal(new[] { "POPUP_CONFIRMED_NO", "POPUP_CONFIRMED_YES" }, Play.Get<PlayMakerFSM>("MainMenu").Events);
		Assert.Equal("hide", Play.Get<Animator>("QuitPopup").State);
		Assert.False(Host.Find("ClickBlocker").activeSelf);
	}

	[Fact]
	public void TheUrlButtonOpensItsAddress()
	{
		Play.Start("scn_main_menu");
		Play.Run("click ButtonURL");
		Assert.Contains("OpenURL: http://localhost/", Engine.Log);
	}

	[Fact]
	public void TheXmlParserLogsColumnsAndRecords()
	{
		Host.Start("--data", DataTests.NewDataFolder(), "scn_preloader");
		// The table has one header column and two records of one column each. The parser is
		// expected to log one label line, one NEW RECORD line per record, and a "record n : name
		// type" line numbered from 1.
		new GameObject("Parser").AddComponent<XMLParser>().file = new TextAsset("<Table><Column name=\"id\" type=\"Int\"></Column>"
			+ "<Record><Column name=\"id\" type=\"Int\">1</Column></Record><Record><Column name=\"id\" type=\"Int\">2</Column></Record></Table>");
		Play.Run("frames 1");
		Assert.Single(Engine.Log, l => l.StartsWith("label = "));
		Assert.Equal(2, Engine.Log.Count(l => l == "NEW RECORD///////////////////////////////"));
		Assert.Equal(new[] { "record 1 : id Int", "record 2 : id Int" }, Engine.Log.Where(l => l.StartsWith("record ")));
	}
}
