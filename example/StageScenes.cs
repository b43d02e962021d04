// The twelve stage scenes and the history menu: what all stages hold, then each stage's own objects.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
	// Stage, town, controller and starting character, in GameData's order.
	static readonly (string stage, string town, Type controller, string starting)[] Stages = {
		("reims_tuto", "Tuto", typeof(TutoController), LevelController.FRANCOIS),
		("reims_ext", "Reims", typeof(ReimsExtController), LevelController.FRANCOIS),
		("reims_int", "Reims", typeof(LevelController), LevelController.FRANCOIS),
		("if_ext", "If", typeof(IfExtController), LevelController.FRANCOIS),
		("if_ext2", "If", typeof(TauController), LevelController.SPARK),
		("if_int", "If", typeof(IfIntController), LevelController.FRANCOIS),
		("angers_ext", "Angers", typeof(AngersExtController), LevelController.FRANCOIS),
		("angers_int", "Angers", typeof(AngersIntController), LevelController.FRANCOIS),
		("azay_ext", "Azay", typeof(LevelController), LevelController.FRANCOIS),
		("azay_int", "Azay", typeof(AzayIntController), LevelController.FRANCOIS),
		("rambouillet_ext", "Rambouillet", typeof(RambouilletExtController), LevelController.FRANCOIS),
		("rambouillet_int", "Rambouillet", typeof(RambouilletIntController), LevelController.FRANCOIS),
	};

	/// <summary>
	/// s is the foreach variable, so each builder keeps its own tuple: "scn_if_ext2" builds a
	/// TauController stage in If that starts with Spark.
	/// </summary>
	static void RegisterStages()
	{
		foreach (var s in Stages) Engine.RegisterScene("scn_" + s.stage, () => Stage(s.stage, s.town, s.controller, s.starting));
	}

	/// <summary>
	/// Changes x and y of the local position, keeps z, and returns the object so calls can be
	/// nested.
	/// </summary>
	static GameObject At(GameObject go, float x, float y)
	{
		go.transform.localPosition = new Vector3(x, y, go.transform.localPosition.z);
		return go;
	}

	/// <summary>
	/// A trigger edge through (-100, y), (0, y+1) and (100, y); Rail("Floor1", 8) runs from (-100,
	/// 8) up to (0, 9) and back down to (100, 8).
	/// </summary>
	static EdgeCollider2D Rail(string name, float y)
	{
		return Add<EdgeCollider2D>(Make(name), e => { e.isTrigger = true; e.points = new[] { new Vector2(-100, y), new Vector2(0, y + 1), new Vector2(100, y) }; });
	}

	/// <summary>
	/// Gives the object an AudioSource, a 1 by 2 BoxCollider2D and a Character whose AudioMove
	/// holds five clips, all loaded from the same path.
	/// </summary>
	static Character Hero(GameObject go)
	{
		Add<AudioSource>(go);
		Add<BoxCollider2D>(go, b => b.size = new Vector2(1, 2));
		return Add<Character>(go, c => c.AudioMove = Enumerable.Range(0, 5).Select(i => Clip("sounds/blank")).ToArray());
	}

	static void Stage(string stage, string town, Type controllerType, string starting)
	{
		// The cast throws unless every controller type in Stages derives from LevelController; the
		// switch below casts again to the stage's own type.
		var level = (LevelController)Make("LevelController").AddComponent(controllerType);
		level.CityName = town;
		level.StageName = stage;
		level.StartingCharacterName = starting;
		level.SparkAudioSource = Clip("sounds/blank");
		level.FrancoisAudioSource = Clip("sounds/blank");
		Make("GameManager", null, typeof(GameManager));
		Make("EventSystem", null, typeof(EventSystem));

		// The heroes.
		GameObject francois = Make("Francois");
		GameObject francoisBody = Make("FrancoisBody", francois, typeof(Animator), typeof(FrancoisAnimatorController));
		Make("hat", francoisBody, typeof(SpriteRenderer));
		Character francoisCharacter = Hero(francois);
		francois.AddComponent<Francois>();
		// NameToLayer works here only because Host.Start declared the layer before any scene
		// loaded.
		GameObject spark = At(Make("Spark"), -3, 0);
		spark.layer = LayerMask.NameToLayer("SalamandreFollower");
		Make("SparkBody", spark, typeof(Animator), typeof(SparkAnimatorController));
		// SparkCarry becomes the parent that the collected item is moved under.
		GameObject carry = At(Make("SparkCarry", spark), 0.5f, 0.5f);
		Hero(spark);
		Add<FollowTarget>(spark, f => {
			f.target = francois;
			f.TeleportationSpark = Make("Teleportation", spark, typeof(Animator)).GetComponent<Animator>();
			f.TeleportationAudio = Clip("sounds/blank");
		});
		spark.AddComponent<Spark>();
		Make("spark_key_button");
		Make("crown_1_spark_anim", null, typeof(SpriteRenderer));

		// The input: a ground collider on the MouseCollider layer, or the keyboard.
		GameObject input = At(Make("InputManager"), 0, -1);
		input.layer = LayerMask.NameToLayer("MouseCollider");
		AInputController controller;
		// Host.Keyboard is read when the stage is built, so --keyboard must already be set by
		// Start.
		if (Host.Keyboard) controller = input.AddComponent<KeyboardController>();
		else controller = Add<MouseController>(input, m => { m.MouseCollider = input.GetComponent<BoxCollider2D>(); m.MouseCollider.size = new Vector2(200, 12); });
		// Whichever controller was added, the Character on InputManager is disabled before
		// InputManager receives the controller.
		input.GetComponent<Character>().enabled = false;
		Add<InputManager>(input, i => i.controller = controller);

		// The camera, its rail, zoom markers and parallax planes.
		GameObject cameraShake = Make("CameraShake");
		// At sets (0, 1) while keeping z, and the next line sets z to -10 as well.
		GameObject camera = At(Make("MainCamera", cameraShake, typeof(Camera)), 0, 1);
		camera.transform.localPosition = new Vector3(0, 1, -10);
		EdgeCollider2D rail = Rail("Rail", 1);
		Add<CameraTargetFollower>(camera, c => { c.toFollow = francois; c.leftBorder = At(Make("BorderLeft"), -50, 0).transform; c.rightBorder = At(Make("BorderRight"), 50, 0).transform; });
		Add<CameraRailFollower>(camera, c => c.EdgeCollider2D = rail);
		GameObject zoom = Make("ZoomFactors");
		// The zoom markers sit at the rail's ends, x = -100 with zoom 5 and x = 100 with zoom 6.
		Add<ZoomFactor>(At(Make("ZoomLeft", zoom), -100, 0), z => z.Zoom = 5);
		Add<ZoomFactor>(At(Make("ZoomRight", zoom), 100, 0), z => z.Zoom = 6);
		zoom.AddComponent<ZoomFactorsManager>();
		// Factors pair with planes by index: PlaneFar takes 0.5 and PlaneNear takes 1.5.
		Add<PlaneManager>(Make("Planes"), p => {
			p.cam = camera.transform;
			p.sky = Make("Sky").transform;
			p.planes = new[] { Make("PlaneFar").transform, Make("PlaneNear").transform };
			p.factors = new[] { 0.5f, 1.5f };
		});

		// The HUD.
		GameObject hud = Make("HUD");
		Make("Cinemascope", hud, typeof(Animator), typeof(Cinemascope));
		// The two HUD buttons switch between the characters through ChangePlayer with the
		// LevelController name constants.
		Wire(Make("btn_f1", hud, typeof(Image)), () => level.ChangePlayer(LevelController.FRANCOIS));
		Wire(Make("btn_spark", hud, typeof(Image)), () => level.ChangePlayer(LevelController.SPARK));
		Make("btn_menu", hud, typeof(Animator));
		GameObject inventoryGraphic = Make("GraphicInventory", hud);
		Make("banner", hud, typeof(Text), typeof(Animator), typeof(BannerManager));
		GameObject tuto = Make("TextTutoDisplayer", hud, typeof(AudioSource), typeof(TutoTextDisplayer));
		Label("TextTuto", tuto, "");
		GameObject tutoMenu = Make("TutoMenuDisplayer", hud, typeof(TutoMenuDisplayer));
		Label("TextTutoMenu", tutoMenu, "");
		Make("Panel", hud, typeof(RectTransform), typeof(initPosPanel));
		// Host's click checks every ICanvasRaycastFilter on an object and its parents before it
		// presses a Button such as this one.
		Make("Overlay", hud, typeof(Image), typeof(Button), typeof(GraphicIgnoreRaycast));
		hud.AddComponent<HUDManager>();

		GameObject inventory = Make("Inventory");
		// The Inventory's Animator is added inside its own setter, along with an AudioSource and
		// both clips.
		Add<Inventory>(inventory, i => {
			i.graphic = inventoryGraphic;
			i.Animator = Add<Animator>(inventory);
			Add<AudioSource>(inventory);
			i.ClipTake = Clip("sounds/blank");
			i.ClipGive = Clip("sounds/blank");
		});
		Make("EmptyInventoryCenter");
		Add<PauseControler>(Make("PauseControler"), p => { p.mainUI = hud; p.inputManager = input; p.mainCamera = camera; });

		// One hidden object per token of the stage.
		var defaults = new GameData();
		defaults.GenerateDefaultGameData();
		int n = 0;
		// Looks up the city first and the stage inside it, then uses the stage's HiddenObjects
		// keys as tokens.
		foreach (string token in defaults.GetStageDataByName(stage, defaults.GetCityDataByName(town)).HiddenObjects.Keys) {
			// n++ is a post-increment, so the tokens go at x = 6, 10, 14 and so on, all at y = 2.
			GameObject hidden = At(Make(token), 6 + 4 * n++, 2);
			Add<BoxCollider2D>(hidden);
			Add<HiddenObjectInGame>(hidden, h => { h.Token = token; h.SoundTrack = Clip("sounds/blank"); });
		}

		// An item Spark carries, its delivery point and the inventory entry it gives.
		GameObject key = Make("Key", null, typeof(Image));
		Add<InventoryItem>(key, i => { i.itemName = "Key"; i.image = key.GetComponent<Image>(); });
		// Collecting the item at x = -6 moves its sprite under SparkCarry and sends AddItem to the
		// Inventory with the Key object as parameter.
		GameObject item = At(Make("Item"), -6, 0);
		GameObject itemSprite = Make("ItemSprite", item, typeof(RotableSparkItem));
		Add<CollectableItem>(item, c => {
			c.ItemName = "Key";
			c.spriteRenderer = itemSprite;
			c.targetParent = carry.transform;
			c.callBackTarget = inventory;
			c.callBackFunctionName = "AddItem";
			c.callBackParameters = key;
		});
		Add<BoxCollider2D>(At(Make("Receiver", null, typeof(ItemReceiver)), -20, 0), b => { b.isTrigger = true; b.size = new Vector2(2, 4); });
		// The tokens are made from the stage name, for example "if_ext_banner" and "if_ext_tuto".
		Add<TextData>(Make("TextData"), t => t.Token = stage + "_banner");
		Add<TutoTextController>(Make("TutoText"), t => t.Token = stage + "_tuto");
		GameObject wave = At(Make("Wave"), 20, 0);
		Add<BoxCollider2D>(wave, b => { b.isTrigger = true; b.size = new Vector2(2, 4); });
		Add<AnimationTrigger>(wave, a => { a.AnimationName = "Wave"; a.StopCharacter = true; });

		// Stages with no case here (reims_ext, reims_int, if_ext2) get only the shared objects.
		switch (stage) {
			case "reims_tuto":
				Make("tuto_chest", null, typeof(PlayMakerFSM));
				break;
			case "if_ext":
				cameraShake.AddComponent<CameraFx>();
				break;
			case "if_int":
				Make("WellFSM", Make("Well"), typeof(PlayMakerFSM));
				// The floors list the main rail at y = 1 first, then Floor1 at y = 8.
				Add<CameraTrakerManager>(level.gameObject, c => c.floors = new[] { rail, Rail("Floor1", 8) });
				break;
			case "angers_ext":
				var angers = (AngersExtController)level;
				angers.Monk = At(Make("Monk"), 2, 0);
				angers.Mayor = At(Make("Mayor"), 4, 0);
				angers.Bishop = At(Make("Bishop"), 6, 0);
				// The mayor's key hangs 10 units above the mayor, at (4, 10).
				angers.MayorKey = At(Make("MayorKey"), 4, 10);
				angers.RandomRange = new Vector2(3, 6);
				angers.SoundKey = Clip("sounds/blank");
				break;
			case "angers_int":
				// Nine notables at x = 2, 4 up to 18, each with an anchor 3 units above it.
				for (int i = 1; i <= 9; i++) {
					Make("NotableBody", At(Make("Notable" + i), i * 2, 0));
					At(Make("AnchorNotable" + i), i * 2, 3);
				}
				Make("NotableScale");
				break;
			case "azay_ext":
				GameObject cart = At(Make("Cart"), 3, 0);
				Add<pullByTarget>(At(Make("Platform"), 3, -0.5f), p => p.Target = cart);
				GameObject guard = At(Make("Guard"), 30, 0);
				Add<GuardRoundScript>(guard, g => g.guard = Make("GuardBody", guard, typeof(Animator)));
				break;
			case "azay_int":
				var azay = (AzayIntController)level;
				azay.Berthelot = Make("Berthelot", null, typeof(PlayMakerFSM)).GetComponent<PlayMakerFSM>();
				GameObject noisy = Make("ItemNoisy", null, typeof(PlayMakerFSM));
				Add<PlaySoundsRamdom>(noisy, p => { p.Clips = new[] { Clip("sounds/blank") }; p.Animator = Make("NoisyBody", noisy, typeof(Animator)).GetComponent<Animator>(); });
				azay.ItemNoisy = noisy.GetComponent<PlayMakerFSM>();
				break;
			case "rambouillet_ext":
				Make("Hunter_trigger", null, typeof(PlayMakerFSM));
				GameObject horse = Make("Horse", null, typeof(AudioSource));
				Make("HorseBody", horse, typeof(Animator));
				Add<HorseSoundSteps>(horse, h => { h.stepsSounds = new List<AudioClip> { Clip("sounds/blank") }; h.audioListener = horse; });
				francoisCharacter.Horse = horse;
				francoisCharacter.FrancoisContainer = francoisBody;
				break;
			case "rambouillet_int":
				var rambouillet = (RambouilletIntController)level;
				Make("Goose_move", null, typeof(PlayMakerFSM));
				Make("Jacque_move", null, typeof(PlayMakerFSM));
				rambouillet.Clips = new[] { Clip("sounds/blank"), Clip("sounds/rain") };
				rambouillet.Source = Add<AudioSource>(Make("Source"));
				rambouillet.ParticleRain = Make("ParticleRain", null, typeof(ParticleSystem), typeof(Renderer), typeof(ParticlesLayerRender));
				// The borders come in three levels at y = 0, 8 and 16, the same heights as the
				// rails; the right border moves in by 10 at each level: 50, 40, 30.
				rambouillet.BorderLeft = new[] { 0, 1, 2 }.Select(i => At(Make("BorderLeft" + i), -50, i * 8).transform).ToArray();
				rambouillet.BorderRight = new[] { 0, 1, 2 }.Select(i => At(Make("BorderRight" + i), 50 - i * 10, i * 8).transform).ToArray();
				Add<CameraTrakerManager>(level.gameObject, c => c.floors = new[] { rail, Rail("Floor1", 8), Rail("Floor2", 16) });
				// Each armor part has four pieces, and only piece 0 stays active.
				Func<string, GameObject[]> armor = part => {
					GameObject[] pieces = Enumerable.Range(0, 4).Select(i => Make("Armor" + part + i)).ToArray();
					for (int i = 1; i < 4; i++) pieces[i].SetActive(false);
					return pieces;
				};
				rambouillet.ArmorHead = armor("Head");
				rambouillet.ArmorBody = armor("Body");
				rambouillet.ArmorLegs = armor("Legs");
				break;
		}
	}

	static void HistoryMenu()
	{
		GameObject menu = Make("Menu");
		GameObject frise = Make("Frise", menu, typeof(RectTransform), typeof(AudioSource));
		// Add reuses the RectTransform that Make added and sets its size to 800 by 60.
		Add<RectTransform>(frise, r => r.sizeDelta = new Vector2(800, 60));
		MakeFrise makeFrise = Add<MakeFrise>(frise, f => {
			f.panel = Make("FrisePanel", frise, typeof(RectTransform));
			// The date template comes from a builder lambda through Engine.MakePrefab, as the
			// Photo template does below.
			f.dateTemplate = Engine.MakePrefab(() => {
				GameObject date = Make("Date", null, typeof(RectTransform), typeof(Button));
				Add<RectTransform>(date, r => r.sizeDelta = new Vector2(100, 50));
				Text text = Label("DateText", date, "");
				Add<MenuFriseDate>(date, d => d.textGameObject = text);
				return date;
			});
		});
		Wire(Make("FriseLeft", menu), makeFrise.clickLeft);
		Wire(Make("FriseRight", menu), makeFrise.clickRight);

		GameObject map = Make("Map", menu, typeof(AudioSource));
		// The loop runs from 0 to 25 inclusive, so there are 26 cursors, each with an Active twin
		// at the same x.
		for (int i = 0; i <= 25; i++) {
			At(Make("Cursor" + i, map, typeof(Button)), i, 0);
			At(Make("Cursor" + i + "Active", map), i, 0);
		}
		Make("Flag", map);
		// Starts at index 1, so Tuto is skipped: Reims sits at x = 3 and Rambouillet at x = 15.
		for (int i = 1; i < Towns.Length; i++) At(Make(Towns[i], map), i * 3, 2);
		map.AddComponent<MapManager>();

		GameObject photos = Make("Photos", menu, typeof(Button), typeof(AudioSource));
		Add<DisplayPhoto>(photos, d => d.template = Engine.MakePrefab(() => {
			GameObject photo = Make("Photo");
			Make("Picture", photo, typeof(Image));
			return photo;
		}));
		Text title = Label("Title", menu, "");
		Text description = Label("Description", menu, "");

		GameObject hiddenObjects = Make("HiddenObjects", menu, typeof(AudioSource));
		// Five slots, each with a picture that starts as menu/unknown and a button.
		for (int i = 1; i <= 5; i++) {
			GameObject slot = Make("HiddenObject" + i, hiddenObjects);
			Add<Image>(Make("HiddenObject" + i + "Picture", slot), image => image.sprite = Picture("menu/unknown"));
			Make("HiddenObject" + i + "Button", slot, typeof(Button));
		}
		hiddenObjects.AddComponent<DisplayHiddenObjects>();

		GameObject manager = Make("MenuManager", menu);
		Add<XMLManager>(manager, x => x.file = Resources.Load<TextAsset>("menu/pages"));
		// MenuManager receives the panels built above and the file name "tuto.txt".
		Add<MenuManager>(manager, m => {
			m.menuFrise = frise;
			m.menuMap = map;
			m.menuPhotos = photos;
			m.menuTitle = title.gameObject;
			m.menuDescription = description.gameObject;
			m.menuHiddenObjects = hiddenObjects;
			m.filename = "tuto.txt";
		});
		Make("HiddenObjectsPile", menu, typeof(MakeHiddenObjects));
	}
}
