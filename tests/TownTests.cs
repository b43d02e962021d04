/*
 * These tests run the menu scenes in sequence. A town click on the main menu either opens a panel
 * or loads scn_loader with the chosen city and stage kept in SceneLoaderHandler, and each
 * completed stage loads the next scene. Host.Start with "--data", Play.Data and scn_preloader
 * restarts from the saved data to check what persisted. Purchases are simulated with
 * StoreEvents.RaisePurchaseForTest.
 */
using System.Linq;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The town map, the loader and the stage chain, as the menu scenes join them.
public class TownTests
{
	[Fact]
	public void APaidTownIsBlockedUntilTheStoreReportsThePurchase()
	{
		// If is seeded as unlocked but the game is not bought, so the click opens the panel and
		// stays on the main menu.
		Play.Start("scn_main_menu", data => data.GetCityDataByName("If").State = CityData.CityState.Unlocked);

		Play.Run("click IfButton", "frames 2");
		Assert.Equal("scn_main_menu", Application.loadedLevelName);
		Assert.Equal("PanelResetSave_show", Play.Get<Animator>("Panel").State);

		// The store reports the purchase: it is saved, the map drops its buy icons and button.
		Assert.True(Host.Find("BuyButton").activeSelf);
		StoreEvents.RaisePurchaseForTest("full_game");
		Assert.False(Host.Find("BuyButton").activeSelf);
		Assert.False(Host.Find("IfButton").transform.Cast<Transform>().Single(t => t.name == "BuyIcon").gameObject.activeSelf);
		Play.Run("click IfButton");
		Assert.Equal("scn_loader", Application.loadedLevelName);
		Assert.Equal("If", SceneLoaderHandler.Instance.GetCityToLoad());
		Assert.Equal("if_ext", SceneLoaderHandler.Instance.GetStageToLoad());
		Host.Start("--data", Play.Data, "scn_preloader");
		// Restarting from the saved data shows the purchase was written to the save, not only to
		// the running scene.
		Assert.True(DataManager.Instance.GetGameData().GameBought);
	}

	[Fact]
	public void ATownsStagesChainBackToTheMapWithTheNextTownUnlockedAndSaved()
	{
		Play.Start("scn_main_menu", data => data.UnlockNextCity("Tuto"));

		// Four frames are enough for the loader text to reach 100%; three seconds later the
		// cutscene is loaded.
		Play.Run("click ReimsButton", "frames 4");
		Assert.Equal("100%", Play.Get<Text>("TextLoader").text);
		Play.Run("wait 3");
		Assert.Equal("scn_cutscene", Application.loadedLevelName);
		Play.Run("click ButtonShowSkip", "click ButtonSkip", "wait 3");
		Assert.Equal("scn_reims_ext", Application.loadedLevelName);
		Play.Run("send LevelController SetStageComplete", "wait 3");
		Assert.Equal("scn_reims_int", Application.loadedLevelName);
		// Completing the last stage, reims_int, returns to scn_main_menu within one frame.
		Play.Run("send LevelController SetStageComplete", "frames 1");
		Assert.Equal("scn_main_menu", Application.loadedLevelName);

		Host.Start("--data", Play.Data, "scn_preloader");
		string save = Host.Save();
		Assert.Contains("Reims Completed", save);
		Assert.Contains("reims_ext Completed", save);
		Assert.Contains("reims_int Completed", save);
		Assert.Contains("If Unlocked", save);
		Assert.Contains("Angers NotUnlocked", save);
	}

	[Fact]
	public void ABannersEndCallsBackTheLevelsFsm()
	{
		Play.Start("scn_reims_ext");

		Play.Run("send LevelController DisplayBannerText reims_ext_banner");
		Assert.Equal("Bienvenue !", Play.Get<Text>("banner").text);
		Assert.Contains("show", Play.Get<Animator>("banner").Triggers);
		// The FSM bool name is built as "Banner" + id + "Complete", so id reims_ext_banner gives
		// Bannerreims_ext_bannerComplete.
		Assert.False(Play.Get<PlayMakerFSM>("LevelController").FsmVariables.GetFsmBool("Bannerreims_ext_bannerComplete").Value);

		Play.Run("send banner BannerAnimComplete");
		Assert.True(Play.Get<PlayMakerFSM>("LevelController").FsmVariables.GetFsmBool("Bannerreims_ext_bannerComplete").Value);
	}

	[Fact]
	public void TheHistoryMenuReadsItsPagesFromTheShippedFile()
	{
		Play.Start("scn_menu");

		var pages = Play.Get<XMLManager>("MenuManager").pages;
		Assert.Equal(26, pages.Count);
		Assert.All(pages, p => Assert.NotEmpty(p.photos));
		var castles = pages.Where(p => p.type == "Castle").ToList();
		Assert.Equal(new[] { "Reims", "If", "Angers", "Azay", "Rambouillet" }, castles.Select(p => p.name));
		foreach (Page castle in castles) {
			Assert.Equal(2, castle.photos.Count);
			var tokens = Play.Save.GetCityDataByName(castle.name).StageList.SelectMany(s => s.HiddenObjects.Keys);
			// The page's hidden-object ids must match the hidden-object keys of all the city's
			// stages in the save, with order ignored.
			Assert.Equal(tokens.OrderBy(t => t), castle.hiddenObjects.Select(o => o.id).OrderBy(t => t));
		}
		// Without a stage the menu opens on Azay's page.
		Assert.Equal("La ville de Azay", Play.Get<Text>("Title").text);
	}
}
