/*
 * Starts each stage scene through Play.Start and sends its controller and actors the messages
 * their animations or triggers would send. It then checks the outcome in FSM event lists and
 * variables, active flags, positions, sprites, audio and Engine.Log. The mini-game tests first
 * read the random layout the game chose, then answer wrong once and right once.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each stage's own events and mini-games, and the stages' small behaviours.
public class StageEventTests
{
	/// <summary>
	/// GetComponentInChildren also looks at the object itself, so this finds the FSM on the object
	/// or else on a descendant.
	/// </summary>
	static PlayMakerFSM Fsm(string name) { return Host.Find(name).GetComponentInChildren<PlayMakerFSM>(); }

	static Vector3 Local(string name) { return Host.Find(name).transform.localPosition; }

	[Fact]
	public void TheTutorialHidesTheCrownAndTalksToTheChest()
	{
		Play.Start("scn_reims_tuto");
		// Casting to Color32 turns the alpha into a byte, so 0 means the crown is fully
		// transparent.
		Assert.Equal(0, ((Color32)Play.Get<SpriteRenderer>("crown_1_spark_anim").color).a);
		Play.Run("send LevelController FrancoisIsNextToChest", "send SparkBody OnFallAnimComplete");
		Assert.Contains("FrancoisIsNextToChest", Fsm("tuto_chest").Events);
		Assert.True(Fsm("tuto_chest").FsmVariables.GetFsmBool("SparkFallComplete").Value);
	}

	[Fact]
	public void IfsRhinoAndWellTellTheirFsms()
	{
		Play.Start("scn_if_ext");
		Play.Run("send LevelController FrancoisPassRhinoComplete");
		Assert.Contains("IF_EXT / RHINO_CURED", Fsm("LevelController").Events);

		Play.Run("load scn_if_int", "send LevelController FrancoisIsNextToWell");
		Assert.Contains("IF_INT / FRANCOIS_IS_NEXT", Fsm("Well").Events);
		// One frame after GoToFloor 1, the camera rides the Floor1 rail at a height of 9, compared
		// to zero decimal places.
		Play.Run("send LevelController GoToFloor 1", "frames 1");
		Assert.Equal("Floor1", Play.Get<CameraRailFollower>("MainCamera").EdgeCollider2D.name);
		Assert.Equal(9f, Host.Find("MainCamera").transform.position.y, 0);
	}

	[Fact]
	public void AngersKeyHopsAmongTheThreeAndOnlyItsPlaceWins()
	{
		Play.Start("scn_angers_ext");
		Play.Run("send LevelController initMoveKey", "wait 6");
		var angers = Play.Get<AngersExtController>("LevelController");
		// Within the six seconds the key must hop three to five times, with one PlayOneShot per
		// hop.
		Assert.InRange(angers.NumberSwitch, 3, 5);
		Assert.Equal(angers.NumberSwitch, Engine.Log.Count(l => l.StartsWith("PlayOneShot")));
		Assert.Contains("ANGERS_EXT / ACTION", Fsm("LevelController").Events);
		// The key's place is the notable whose local x matches the key's, and it must equal the
		// controller's index.
		int place = new[] { "Monk", "Mayor", "Bishop" }.ToList().FindIndex(n => Local(n).x == Local("MayorKey").x);
		Assert.Equal(angers.index, place);

		// (place + 1) % 3 is always another place, e.g. place 2 gives 0, so the first answer
		// restarts the game and the second wins. Skip(2) passes over the two events recorded
		// before the answers.
		Play.Run("send LevelController TryAnswer " + (place + 1) % 3, "send LevelController TryAnswer " + place);
		Assert.Equal(new[] { "ANGERS_EXT / RESTART_MINI_GAME", "ANGERS_EXT / WIN_MINI_GAME" }, Fsm("LevelController").Events.Skip(2));
	}

	[Fact]
	public void AngersNotablesAreShuffledAndTheSmallCopyIsTheAnswer()
	{
		Play.Start("scn_angers_int");
		Play.Run("send LevelController initWhoIs");
		var places = Enumerable.Range(1, 9).Select(i => Local("Notable" + i).x).ToList();
		// The nine notables must sit on nine different x positions among 2, 4 … 18.
		Assert.Equal(9, places.Distinct().Count());
		Assert.All(places, x => Assert.Contains(x, Enumerable.Range(1, 9).Select(i => i * 2f)));
		Transform copy = Host.Find("NotableScale").transform.GetChild(0);
		Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), copy.localScale);
		Assert.Equal(1, copy.GetChild(0).gameObject.layer);

		// The digit after "Notable" in the copy's name gives the answer, e.g. a name starting
		// Notable7 gives index 6. (good + 1) % 9 is then a wrong answer, wrapping 8 to 0.
		int good = int.Parse(copy.name.Substring("Notable".Length, 1)) - 1;
		Play.Run("send LevelController tryAnswer " + (good + 1) % 9, "send LevelController tryAnswer " + good);
		Assert.Equal(new[] { "ANGERS_INT / INIT_MINI_GAME_DONE", "ANGERS_INT / BAD_ANSWER", "ANGERS_INT / GOOD_ANSWER" }, Fsm("LevelController").Events.Skip(1));
	}

	[Fact]
	public void AzaysBerthelotAndNoisyItemTakeControlAway()
	{
		Play.Start("scn_azay_int");
		Play.Run("send LevelController BerthelotPushFrancois");
		// Berthelot's push turns the mouse controller off, and the noisy item's arrival turns it
		// off again right after ReactivateControl.
		Assert.False(Play.Get<MouseController>("InputManager").enabled);
		Assert.Contains("AZAY_INT_PUSHING", Fsm("Berthelot").Events);
		Play.Run("send LevelController ReactivateControl", "send LevelController ItemNoisySparkArrived");
		Assert.False(Play.Get<MouseController>("InputManager").enabled);
		Assert.Contains("AZAY_INT / SPARK_ARRIVED", Fsm("ItemNoisy").Events);
	}

	[Fact]
	public void RambouilletsHunterAppearsOnlyWithoutTheTrap()
	{
		Play.Start("scn_rambouillet_ext");
		GameObject hunter = Host.Find("Hunter_trigger");
		// The hunter is switched off first, so only ActiveHunter can switch it on; with
		// TrapEnabled true it must stay off.
		Play.Run("active Hunter_trigger false", "fsm LevelController TrapEnabled true", "send LevelController ActiveHunter");
		Assert.False(hunter.activeSelf);
		Play.Run("fsm LevelController TrapEnabled false", "send LevelController ActiveHunter");
		Assert.True(hunter.activeSelf);
	}

	[Fact]
	public void RambouilletsFloorsChangeBordersRailMusicAndRain()
	{
		Play.Start("scn_rambouillet_int");
		Assert.False(Host.Find("ParticleRain").activeSelf);
		// Floor 2 moves the camera's right border and rail, switches Source to the rain clip and
		// shows the rain on the Particles layer; floor 0 restores the blank clip and hides the
		// rain.
		Play.Run("send LevelController GoToFloor 2", "frames 1");
		Assert.Equal("BorderRight2", Play.Get<CameraTargetFollower>("MainCamera").rightBorder.name);
		Assert.Equal("Floor2", Play.Get<CameraRailFollower>("MainCamera").EdgeCollider2D.name);
		Assert.Equal("rain", Play.Get<AudioSource>("Source").clip.name);
		Assert.True(Play.Get<AudioSource>("Source").isPlaying);
		Assert.True(Host.Find("ParticleRain").activeSelf);
		Assert.Equal("Particles", Play.Get<Renderer>("ParticleRain").sortingLayerName);
		Play.Run("send LevelController GoToFloor 0", "frames 1");
		Assert.Equal("blank", Play.Get<AudioSource>("Source").clip.name);
		Assert.False(Host.Find("ParticleRain").activeSelf);
	}

	[Fact]
	public void RambouilletsArmourIsSolvedWhenEveryPieceIsBackToTheFirst()
	{
		Play.Start("scn_rambouillet_int");
		Play.Run("send LevelController StartMiniGameArmor");
		// Gives 0 to 3, the index of the one shown piece of a part; Single throws if none or
		// several are active.
		int Shown(string part) => Enumerable.Range(0, 4).Single(i => Host.Find("Armor" + part + i).activeSelf);
		Assert.NotEqual(0, Shown("Head"));
		// Head also turns the legs, and the legs the body: head first, then legs, then body.
		while (Shown("Head") != 0) Play.Run("send LevelController SwitchHead");
		while (Shown("Legs") != 0) Play.Run("send LevelController SwitchLegs");
		Assert.DoesNotContain("You win", Engine.Log.Take(Engine.Log.Count - 1));
		while (Shown("Body") != 0) Play.Run("send LevelController SwitchBody");
		Play.Run("frames 1");
		Assert.Contains("You win", Engine.Log);
	}

	[Fact]
	public void RambouilletsGooseAndJacqueGetTheirEvents()
	{
		Play.Start("scn_rambouillet_int");
		Play.Run("send LevelController GooseGotoRight", "send LevelController GooseGotoLeft", "send LevelController JacqueGotoRight", "send LevelController JacqueGotoLeft");
		Assert.Equal(new[] { "GOOSE_GO_TO_RIGHT", "GOOSE_GO_TO_LEFT" }, Fsm("Goose_move").Events);
		Assert.Equal(new[] { "JACQUE_GO_TO_RIGHT", "JACQUE_GO_TO_LEFT" }, Fsm("Jacque_move").Events);
	}

	[Fact]
	public void ATriggerZonePlaysItsAnimationOnWhoEntersAndStopsIt()
	{
		Play.Start("scn_reims_ext");
		// At x = 20 Francois stands in the zone, and two frames later FrancoisBody has the Wave
		// trigger; back at 0 it gets stopWave.
		Host.Find("Francois").transform.position = new Vector3(20, 0, 0);
		Play.Run("frames 2");
		Assert.Contains("Wave", Play.Get<Animator>("FrancoisBody").Triggers);
		Host.Find("Francois").transform.position = new Vector3(0, 0, 0);
		Play.Run("frames 2");
		Assert.Contains("stopWave", Play.Get<Animator>("FrancoisBody").Triggers);
	}

	[Fact]
	public void AzaysGuardTurnsAndThePlatformFollowsItsCart()
	{
		Play.Start("scn_azay_ext");
		// The guard starts at a yaw of 180 degrees, checked to one decimal, and Walk turns it to
		// 0.
		Assert.Equal(180f, Host.Find("Guard").transform.eulerAngles.y, 1);
		Play.Run("send Guard Walk");
		Assert.Equal(0f, Host.Find("Guard").transform.eulerAngles.y, 1);
		Play.Run("send Guard Idle");
		Assert.Equal(new[] { "walking", "walking", "idle" }, Play.Get<Animator>("GuardBody").Triggers);

		// Moving the cart 5 units along x must carry the platform to local x 5, within two decimal
		// places.
		Play.Run("move Cart 5 0");
		Assert.Equal(5f, Local("Platform").x, 2);
	}

	[Fact]
	public void TheHorseCarriesFrancoisWithItsSteps()
	{
		Play.Start("scn_rambouillet_ext");
		// The horse is a child of Francois, and Host.Find throws ArgumentException for
		// FrancoisBody, which this scene is expected not to have.
		Assert.Equal("Francois", Host.Find("Horse").transform.parent.name);
		Assert.Throws<System.ArgumentException>(() => Host.Find("FrancoisBody"));
		Play.Run("send Horse Walk");
		Assert.True(Play.Get<AudioSource>("Horse").isPlaying);
	}

	[Fact]
	public void TheNoisyItemPlaysItsSoundsUntilStopped()
	{
		Play.Start("scn_azay_int");
		AudioSource source = Host.Find("ItemNoisy").GetComponents<AudioSource>().Last();
		Play.Run("send ItemNoisy Play", "frames 2");
		Assert.True(source.isPlaying);
		Play.Run("send ItemNoisy Stop", "frames 1");
		Assert.False(source.isPlaying);
	}

	[Fact]
	public void FrancoisLosesHisHatAndGetsItBack()
	{
		Play.Start("scn_reims_ext");
		// SetAlphaHat before the hat is lost logs an error. After LoseHat the hat's alpha is 0 and
		// the body idles, and after GetHatBack it is back to 255 with FrancoisGotHat set.
		Play.Run("send FrancoisBody SetAlphaHat");
		Assert.Contains("ERROR: The hat has not been removed yet", Engine.Log);
		Play.Run("send FrancoisBody LoseHat");
		Assert.Equal(0, ((Color32)Play.Get<SpriteRenderer>("hat").color).a);
		Assert.Equal("Idle", Play.Get<Animator>("FrancoisBody").State);
		Play.Run("send FrancoisBody GetHatBack", "send FrancoisBody SetAlphaHat");
		Assert.True(Fsm("LevelController").FsmVariables.GetFsmBool("FrancoisGotHat").Value);
		Assert.Equal(255, ((Color32)Play.Get<SpriteRenderer>("hat").color).a);
	}

	[Fact]
	public void TextTriggersShowTheirTokensInTheBannerAndTutorialPanel()
	{
		Play.Start("scn_reims_ext");
		Play.Run("send TextData displayText", "send TutoText displayToken");
		Assert.Equal("Bienvenue !", Play.Get<Text>("banner").text);
		Assert.Equal("Touche le sol pour marcher.", Play.Get<Text>("TextTuto").text);
		// Hiding the tutorial panel must move it 300 units down from where it was shown.
		float y = Host.Find("TextTutoDisplayer").transform.position.y;
		Play.Run("send TutoText hide");
		Assert.Equal(y - 300, Host.Find("TextTutoDisplayer").transform.position.y);
	}

	[Fact]
	public void TheHudPanelStartsAboveAndTheOverlayLetsClicksThrough()
	{
		Play.Start("scn_reims_ext");
		Assert.Equal(100f, Host.Find("Panel").transform.position.y);
		bool clicked = false;
		Play.Get<Button>("Overlay").onClick.AddListener(() => clicked = true);
		// The mouse is put over world point (8, 0, 0). The overlay's own listener must not fire,
		// while Francois walks past x = 1, so the click goes through the overlay to the ground.
		Input.SetMouse(Camera.main.WorldToScreenPoint(new Vector3(8, 0, 0)), false);
		Play.Run("click Overlay", "wait 1");
		Assert.False(clicked);
		Assert.True(Host.Find("Francois").transform.position.x > 1);
	}
}
