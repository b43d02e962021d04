/*
 * Each test starts a scene with Play.Start, sometimes seeding the save data through a callback
 * first. It then drives the scene with text commands passed to Play.Run, such as click, send, key,
 * mouse, wait and frames. Components are read back with Play.Get and objects with Host.Find, whose
 * ArgumentException is taken as proof that an object no longer exists. Position and Place read and
 * set a named object's world position. LevelFsm is looked up again on every access, so it reflects
 * the scene currently loaded.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// What every stage holds: characters, input, camera, hidden objects, items and the HUD.
public class StageTests
{
	static Vector3 Position(string name) { return Host.Find(name).transform.position; }

	/// <summary>
	/// Sets y and z to zero, so any earlier height or depth of the object is discarded along with
	/// its x.
	/// </summary>
	static void Place(string name, float x) { Host.Find(name).transform.position = new Vector3(x, 0, 0); }

	static PlayMakerFSM LevelFsm { get { return Play.Get<PlayMakerFSM>("LevelController"); } }

	[Fact]
	public void AStageStartsOnItsCharacterWithoutTheObjectsAlreadyFound()
	{
		// The seed marks if_item_2 as found for city If, stage if_ext2, so the scene is expected
		// not to spawn it, as the last assertion checks.
		Play.Start("scn_if_ext2", data => data.HiddenObjectFound("if_item_2", "If", "if_ext2"));

		Assert.Equal("Spark", Play.Get<InputManager>("InputManager").character.name);
		Assert.Equal("Spark", Play.Get<CameraTargetFollower>("MainCamera").toFollow.name);
		// With Spark in control, the button for the other character, btn_f1, is shown and Spark's
		// own button is hidden.
		Assert.True(Host.Find("btn_f1").activeSelf);
		Assert.False(Host.Find("btn_spark").activeSelf);
		// The level FSM must have received exactly one event, START_STAGE, and nothing more.
		Assert.Equal(new[] { "START_STAGE" }, LevelFsm.Events);
		Assert.Equal("Spark", LevelFsm.FsmVariables.GetFsmString("CurrentPlayer").Value);
		Assert.Throws<System.ArgumentException>(() => Host.Find("if_item_2"));
	}

	[Fact]
	public void WithOneCharacterDeactivatedNoSwitchButtonShows()
	{
		Play.Start("scn_preloader");
		Engine.LoadScene("scn_reims_ext");
		// The flag is set after the load but before any frame runs; the single frame that follows
		// lets the stage apply it.
		Play.Get<LevelController>("LevelController").SparkActivated = false;
		Play.Run("frames 1");
		Assert.False(Host.Find("btn_spark").activeSelf);
		Assert.False(Host.Find("btn_f1").activeSelf);
		// Deactivating Spark hides both switch buttons and the Spark object itself.
		Assert.False(Host.Find("Spark").activeSelf);
	}

	[Fact]
	public void ChangingPlayerSwapsInputCameraButtonFollowAndLayer()
	{
		Play.Start("scn_reims_ext");
		Play.Run("click btn_spark");
		Assert.Equal("Spark", Play.Get<InputManager>("InputManager").character.name);
		Assert.Equal("Spark", Play.Get<CameraTargetFollower>("MainCamera").toFollow.name);
		// The character under control stops following: FollowTarget is disabled and the layer
		// changes from SalamandreFollower to Salamandre.
		Assert.False(Play.Get<FollowTarget>("Spark").enabled);
		Assert.Equal(LayerMask.NameToLayer("Salamandre"), Host.Find("Spark").layer);
		Assert.True(Host.Find("btn_f1").activeSelf);
		Assert.Equal("Spark", LevelFsm.FsmVariables.GetFsmString("CurrentPlayer").Value);

		Play.Run("send LevelController ChangePlayer Jacque");
		// An unknown name logs this error and leaves CurrentPlayer on Spark.
		Assert.Contains("ERROR: The player can only be 'Francois' or 'Spark', Jacque is not a correct value", Engine.Log);
		Assert.Equal("Spark", LevelFsm.FsmVariables.GetFsmString("CurrentPlayer").Value);

		Play.Run("click btn_f1");
		Assert.True(Play.Get<FollowTarget>("Spark").enabled);
		Assert.Equal(LayerMask.NameToLayer("SalamandreFollower"), Host.Find("Spark").layer);
	}

	[Fact]
	public void TheArrowKeysMoveTheHeroWhileHeld()
	{
		Play.Start("scn_reims_ext", null, "--keyboard");
		Play.Run("key RIGHT 60");
		Assert.True(Position("Francois").x > 0.3f);
		// After a press lasting one count, the horizontal velocity is below 0.1, so he does not
		// keep sliding once the key is released.
		Play.Run("frames 1", "key RIGHT 1");
		Assert.True(Play.Get<Rigidbody2D>("Francois").velocity.x < 0.1f);
		Play.Run("frames 1");
		float stopped = Position("Francois").x;
		Play.Run("key LEFT 60");
		Assert.True(Position("Francois").x < stopped);
	}

	[Fact]
	public void TheMouseWalksTheHeroToAPointOrSteersHim()
	{
		Play.Start("scn_reims_ext");
		Play.Run("mouse down 8 0", "mouse up", "wait 5");
		// Precision 0 compares whole numbers, so an arrival anywhere that rounds to 8 passes.
		Assert.Equal(8f, Position("Francois").x, 0);
		Play.Run("mouse down 9 0", "mouse up", "frames 2");
		// Two frames are enough to turn him toward the tap but not to move him by a whole unit: a
		// tap at 9 keeps him facing right, and a tap at 6.5 turns him left.
		Assert.Equal(8f, Position("Francois").x, 0);
		Assert.False(Play.Get<Character>("Francois").lookingLeft);
		Play.Run("mouse down 6.5 0", "mouse up", "frames 2");
		Assert.True(Play.Get<Character>("Francois").lookingLeft);

		// Holding the button steers him toward the point, so he passes x 12 within two seconds
		// without reaching 40; releasing brings his velocity to zero.
		Play.Run("mouse down 40 0", "wait 2");
		Assert.True(Position("Francois").x > 12);
		Play.Run("mouse up", "frames 2");
		Assert.Equal(Vector2.zero, Play.Get<Rigidbody2D>("Francois").velocity);

		// A press over UI does not move him.
		float x = Position("Francois").x;
		Engine.PointerOverUI = true;
		Play.Run("mouse down 0 0", "wait 1", "mouse up", "frames 2");
		Engine.PointerOverUI = false;
		Assert.Equal(x, Position("Francois").x);
		// Nor does a tap over UI while he walks stop him.
		Play.Run("mouse down -10 0", "mouse up", "frames 10");
		Engine.PointerOverUI = true;
		Play.Run("mouse down 0 0", "mouse up");
		Engine.PointerOverUI = false;
		// The walk started toward -10 continues through the tap made over the UI and ends at -10.
		Play.Run("wait 8");
		Assert.Equal(-10f, Position("Francois").x, 0);
	}

	[Fact]
	public void AGotoCallbackArrivesWhenTheHeroStops()
	{
		Play.Start("scn_reims_tuto");
		Play.Get<Character>("Francois").GotoPointCallBack(new Vector2(5, 0), Host.Find("LevelController"), "FrancoisOutComplete", false);
		Play.Run("frames 2");
		// The callback sets the FSM bool named by the third argument only once he has stopped at x
		// 5, not while he is still walking.
		Assert.False(LevelFsm.FsmVariables.GetFsmBool("FrancoisOutComplete").Value);
		Play.Run("wait 4");
		Assert.True(LevelFsm.FsmVariables.GetFsmBool("FrancoisOutComplete").Value);
	}

	[Fact]
	public void SparkFollowsFrancoisAndIsTeleportedWhenTooFar()
	{
		Play.Start("scn_reims_ext");
		Place("Francois", 10);
		Play.Run("wait 3");
		// Spark trails Francois and stops between 5.5 and 7 when Francois is at 10.
		Assert.InRange(Position("Spark").x, 5.5f, 7f);
		Place("Francois", 40);
		Play.Run("frames 1");
		// A jump to 40 is too far to follow, so within one frame Spark reappears 4 units behind
		// Francois, at 36, and the Teleportation animator plays teleportation_spark.
		Assert.Equal(36f, Position("Spark").x, 1);
		Assert.Equal("teleportation_spark", Play.Get<Animator>("Teleportation").State);
	}

	[Fact]
	public void TheCameraFollowsWithinItsBordersOnTheRailAndZoom()
	{
		Play.Start("scn_reims_ext");
		Place("Francois", 100);
		Play.Run("wait 2");
		Camera camera = Play.Get<Camera>("MainCamera");
		// With Francois at 100, the camera stops short of him at a right border whose limit
		// shrinks as the zoom grows.
		Assert.InRange(Position("MainCamera").x, 30, 50 - camera.orthographicSize);
		Place("Francois", 200);
		Play.Run("wait 1");
		float x = Position("MainCamera").x;
		// Height, zoom and both parallax planes all derive from the camera's x. For example, at x
		// 40: y is 2 - 0.4 = 1.6, size is 5.5 + 0.2 = 5.7, PlaneFar is at 20 and PlaneNear at -20.
		Assert.Equal(2 - x / 100, Position("MainCamera").y, 2);
		Assert.Equal(5.5f + x / 200, camera.orthographicSize, 2);
		Assert.Equal(x * 0.5f, Position("PlaneFar").x, 2);
		Assert.Equal(-x * 0.5f, Position("PlaneNear").x, 2);

		Play.Run("send LevelController DeactivateCameraFollow");
		Assert.False(Play.Get<CameraRailFollower>("MainCamera").enabled);
		Place("Francois", -40);
		Play.Run("wait 1");
		// With CameraRailFollower disabled, the camera stays where it was while Francois moves to
		// -40.
		Assert.Equal(x, Position("MainCamera").x, 2);
		Play.Run("send LevelController ActivateCameraFollow", "wait 1");
		Assert.True(Position("MainCamera").x < -20);

		// Past either end of the rail and the zoom markers, the end's height and zoom hold.
		Play.Run("send LevelController DeactivateCameraFollow false", "move MainCamera 150 0", "frames 1");
		// At the right end the values hold at y 1 and size 6, which is what the formulas give at x
		// 100.
		Assert.Equal(1f, Position("MainCamera").y);
		Assert.Equal(6f, camera.orthographicSize);
		Play.Run("move MainCamera -150 0", "frames 1");
		Assert.Equal(1f, Position("MainCamera").y);
		Assert.Equal(5f, camera.orthographicSize);
	}

	[Fact]
	public void TheCameraEasesToANewTarget()
	{
		Play.Start("scn_reims_ext");
		Place("Spark", -40);
		Play.Run("send LevelController ChangePlayer Spark", "frames 3");
		float x = Position("MainCamera").x;
		// After three frames the camera has left the old target near 0 but has not yet reached
		// Spark at -40; a second later it is further left.
		Assert.InRange(x, -39, -0.5f);
		Play.Run("wait 1");
		Assert.True(Position("MainCamera").x < x);
	}

	[Fact]
	public void CameraFxShakesTheCameraAndPutsItBack()
	{
		Play.Start("scn_if_ext");
		Play.Run("wait 1.5");
		Assert.Equal(Vector3.zero, Position("CameraShake"));
		Play.Run("send CameraShake Shake 1", "frames 10");
		Assert.NotEqual(Vector3.zero, Position("CameraShake"));
		Play.Run("wait 2");
		// After the shake, both position and rotation return to exactly zero.
		Assert.Equal(Vector3.zero, Position("CameraShake"));
		Assert.Equal(Vector3.zero, Host.Find("CameraShake").transform.eulerAngles);
	}

	[Fact]
	public void AFoundObjectIsSavedFliesToThePurseAndIsGoneForGood()
	{
		Play.Start("scn_reims_ext");
		// Its idle flash comes back to the place and size it had.
		Play.Run("wait 3.5");
		// The item is checked after its idle flash, which moves and scales it, so a flash that
		// failed to restore it would fail here.
		Assert.Equal(new Vector3(6, 2, 0), Position("reims_item_1"));
		Assert.Equal(Vector3.one, Host.Find("reims_item_1").transform.localScale);
		Play.Run("click reims_item_1");
		// The save is written on the click itself, before the flight animation plays.
		Assert.True(Play.Save.IsHiddenObjectFound("Reims", "reims_ext", "reims_item_1"));
		Play.Run("wait 0.6");
		Assert.Equal("MainCamera", Host.Find("reims_item_1").transform.parent.name);
		// A second click during the flight logs no "already found" error.
		Play.Run("click reims_item_1");
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("ERROR: This object was already found"));
		Play.Run("wait 2");
		Assert.Contains("bounces", Play.Get<Animator>("btn_menu").Triggers);
		Assert.Throws<System.ArgumentException>(() => Host.Find("reims_item_1"));

		// On reload the found item stays absent while reims_item_5, which was not found, is still
		// spawned.
		Play.Run("load scn_reims_ext");
		Assert.Throws<System.ArgumentException>(() => Host.Find("reims_item_1"));
		Assert.NotNull(Host.Find("reims_item_5"));
	}

	[Fact]
	public void SparkCarriesAnItemThatTurnsWithHimToItsReceiver()
	{
		Play.Start("scn_reims_ext");
		// Spark's FSM reports the pickup through HaveObject and the ItemPickedUp event, and the
		// sprite is parented under SparkCarry.
		Play.Run("send Spark AddItem Item");
		PlayMakerFSM sparkFsm = Play.Get<PlayMakerFSM>("Spark");
		Assert.True(sparkFsm.FsmVariables.GetFsmBool("HaveObject").Value);
		Assert.Contains("ItemPickedUp", sparkFsm.Events);
		Assert.Equal("SparkCarry", Host.Find("ItemSprite").transform.parent.name);

		Play.Get<Character>("Spark").LookLeft();
		int left = Play.Get<SpriteRenderer>("ItemSprite").sortingOrder;
		Play.Get<Character>("Spark").LookRight();
		// The carried sprite's sorting order differs between facing left and facing right.
		Assert.NotEqual(left, Play.Get<SpriteRenderer>("ItemSprite").sortingOrder);

		Play.Run("click btn_spark");
		Place("Spark", -20);
		Play.Run("frames 2");
		// Within two frames of placing the controlled Spark at -20, the item is handed over:
		// HaveObject clears, KeyGrabbed is set and the Key lands in the inventory once, with no
		// duplicate error.
		Assert.False(sparkFsm.FsmVariables.GetFsmBool("HaveObject").Value);
		Assert.True(LevelFsm.FsmVariables.GetFsmBool("KeyGrabbed").Value);
		Assert.Equal("GraphicInventory", Host.Find("Key").transform.parent.name);
		Assert.Equal(1, Play.Get<Inventory>("Inventory").GetSize());
		Assert.DoesNotContain("ERROR: This item : Key is already in the inventory", Engine.Log);
	}

	[Fact]
	public void TheInventoryRemovesAnEntryWithItsAnimation()
	{
		Play.Start("scn_reims_ext");
		Play.Run("send Inventory AddItem Key", "wait 1");
		Assert.Equal(new Vector3(1, 1, 1), Host.Find("Key").transform.localScale);
		Play.Run("send Inventory RemoveItemByName Key", "wait 1");
		// During the removal animation the Key is reparented to EmptyInventoryCenter; it is
		// destroyed two seconds later.
		Assert.Equal("EmptyInventoryCenter", Host.Find("Key").transform.parent.name);
		Play.Run("wait 2");
		Assert.Throws<System.ArgumentException>(() => Host.Find("Key"));
		Assert.Equal(0, Play.Get<Inventory>("Inventory").GetSize());
	}

	[Fact]
	public void TheHudShowsTextsAndCinemascopeTakesControlUntilItsEnd()
	{
		Play.Start("scn_reims_ext");
		float y = Position("TextTutoDisplayer").y;
		Play.Run("send LevelController DisplayTutoText reims_ext_tuto");
		Assert.Equal("Touche le sol pour marcher.", Play.Get<Text>("TextTuto").text);
		Assert.Equal(y + 300, Position("TextTutoDisplayer").y);
		Play.Run("send LevelController HideTutoText");
		Assert.Equal(y, Position("TextTutoDisplayer").y);
		y = Position("TutoMenuDisplayer").y;
		// The menu is shown twice, but the offset is still 200, so repeated display calls do not
		// stack.
		Play.Run("send LevelController DisplayTutoMenu reims_ext_menu", "send LevelController DisplayTutoMenu reims_ext_menu");
		Assert.Equal("Touche Spark pour jouer avec lui.", Play.Get<Text>("TextTutoMenu").text);
		Assert.Equal(y - 200, Position("TutoMenuDisplayer").y);
		Play.Run("send LevelController HideTutoMenu");
		Assert.Equal(y, Position("TutoMenuDisplayer").y);

		Play.Run("send LevelController ActivateCinemascope");
		Assert.False(Play.Get<MouseController>("InputManager").enabled);
		Assert.False(Host.Find("btn_menu").activeSelf);
		Assert.False(Host.Find("GraphicInventory").activeSelf);
		// btn_spark stays active; only its Image is disabled.
		Assert.False(Play.Get<Image>("btn_spark").enabled);
		Play.Run("send LevelController DesactivateCinemascope");
		// DesactivateCinemascope alone restores nothing; the HUD returns only when the
		// Cinemascope's AnimationEventOutComplete arrives.
		Assert.False(Host.Find("btn_menu").activeSelf);
		Play.Run("send Cinemascope AnimationEventOutComplete");
		Assert.True(Host.Find("btn_menu").activeSelf);
		Assert.True(Host.Find("GraphicInventory").activeSelf);
		Assert.True(Play.Get<Image>("btn_spark").enabled);
		Assert.Equal(new[] { "AddCinemascope", "RemoveCinemascope" }, Play.Get<Animator>("Cinemascope").Triggers);
	}
}
