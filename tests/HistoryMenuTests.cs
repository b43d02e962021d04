/*
 * Opens scn_menu over a paused Reims interior where reims_item_2 was found. It checks that time
 * stops and the stage's HUD, camera and input are hidden, and that the town page and its pictures
 * follow the save. The timeline and map cursor must move together, and destroying the menu must
 * resume the stage.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The history menu added over a paused stage.
public class HistoryMenuTests
{
	[Fact]
	public void TheMenuOpensOnTheTownsPageMovesItsPartsTogetherAndLetsTheStageResume()
	{
		Play.Start("scn_reims_int", data => data.HiddenObjectFound("reims_item_2", "Reims", "reims_int"));
		Play.Run("frames 2", "send PauseControler isPause", "add scn_menu", "frames 2");
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Host.Find("HUD").activeSelf);
		Assert.False(Host.Find("MainCamera").activeSelf);
		Assert.False(Host.Find("InputManager").activeSelf);
		Assert.Equal("La ville de Reims", Play.Get<Text>("Title").text);
		Assert.Equal(Host.Find("Reims").transform.position, Host.Find("Flag").transform.position);
		// A slot whose item has not been found shows the unknown sprite, while the found
		// reims_item_2 is expected in slot 3.
		Assert.Equal("unknown", Play.Get<Image>("HiddenObject1Picture").sprite.name);
		Assert.Equal("reims_item_2", Play.Get<Image>("HiddenObject3Picture").sprite.name);

		Play.Run("click HiddenObject3Button", "frames 1");
		Assert.Equal("Un objet caché de Reims", Play.Get<Text>("Description").text);

		Play.Run("click Cursor8", "frames 1");
		Assert.Equal("La ville de If", Play.Get<Text>("Title").text);
		Assert.Equal(8, Play.Get<MakeFrise>("Frise").indexFriseSelected);
		Play.Run("click Photos", "wait 1");
		Assert.Equal("Image 2 de la page 8", Play.Get<Text>("Description").text);
		// FriseRight steps from page 8 to page 9, and the map's cursor index must follow it to 9.
		Play.Run("click FriseRight", "frames 2");
		Assert.Equal("Événement 9", Play.Get<Text>("Title").text);
		Assert.Equal(9, Play.Get<MapManager>("Map").indexCursorSelected);

		Play.Run("destroy Menu", "frames 1");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Host.Find("HUD").activeSelf);
		Assert.True(Host.Find("MainCamera").activeSelf);
	}
}
