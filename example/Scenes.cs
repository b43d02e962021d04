// What each scene holds, as the editor would have saved it: the objects the scripts look up or are
// wired to, with the fields an inspector would set. Registered by name as the build settings would.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// The order matters: the main menu places town i's icon at x = i*2-5, from Tuto at -5 to
	/// Rambouillet at 5, and the history menu starts at index 1, so Tuto gets no map entry there.
	/// </summary>
	public static readonly string[] Towns = { "Tuto", "Reims", "If", "Angers", "Azay", "Rambouillet" };

	/// <summary>
	/// Each builder is passed as a delegate and is not run here.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("scn_preloader", Preloader);
		Engine.RegisterScene("scn_obb", Obb);
		Engine.RegisterScene("scn_main_menu", MainMenu);
		Engine.RegisterScene("scn_loader", Loader);
		Engine.RegisterScene("scn_cutscene", Cutscene);
		Engine.RegisterScene("scn_menu", HistoryMenu);
		RegisterStages();
		// town is the foreach variable, so each prefab lambda captures its own town; for Reims
		// this registers "Cutscene/CutsceneReims" and "Cutscene/CutsceneReimsText".
		foreach (string town in Towns) {
			Engine.RegisterPrefab("Cutscene/Cutscene" + town, () => {
				GameObject cutscene = Make("Cutscene" + town, null, typeof(RectTransform), typeof(Animator), typeof(CutsceneAnimationEvent));
				Make("Text", cutscene, typeof(Text));
				return cutscene;
			});
			Engine.RegisterPrefab("Cutscene/Cutscene" + town + "Text", () => Make("Cutscene" + town + "Text", null, typeof(RectTransform)));
		}
	}

	internal static GameObject Make(string name) { return Make(name, null); }

	/// <summary>
	/// SetParent with false keeps the child's local position, so At later places children relative
	/// to their parent; components are added in the order given.
	/// </summary>
	internal static GameObject Make(string name, GameObject parent, params Type[] components)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		foreach (Type type in components) go.AddComponent(type);
		return go;
	}

	/// <summary>
	/// Reuses an existing component of type T instead of adding a second one, so calling Add on an
	/// object Make already gave that type only runs the setter.
	/// </summary>
	internal static T Add<T>(GameObject go, Action<T> set = null) where T : Component
	{
		T c = go.GetComponent<T>() ?? go.AddComponent<T>();
		set?.Invoke(c);
		return c;
	}

	internal static AudioClip Clip(string path) { return Resources.Load<AudioClip>(path); }
	internal static Sprite Picture(string path) { return Resources.Load<Sprite>(path); }

	/// <summary>
	/// Adds a Button through Add, reusing any that already exists, and appends a listener; each
	/// call adds one more listener.
	/// </summary>
	static Button Wire(GameObject go, Action onClick)
	{
		Button button = Add<Button>(go);
		button.onClick.AddListener(() => onClick());
		return button;
	}

	/// <summary>
	/// The Text is put on a new child object named name under parent, or at the root when parent is
	/// null.
	/// </summary>
	static Text Label(string name, GameObject parent, string text)
	{
		return Add<Text>(Make(name, parent), t => t.text = text);
	}

	static void Camera()
	{
		Make("MainCamera", null, typeof(Camera));
	}

	static void Preloader()
	{
		Make("Preloader", null, typeof(PlayMakerFSM), typeof(PreloaderHandler));
		// The DataManager is built with ForceDebugData off before Engine starts the scene.
		Add<DataManager>(Make("DataManager"), d => d.ForceDebugData = false);
		Make("SceneLoaderHandler", null, typeof(SceneLoaderHandler));
		Make("StoreManager", null, typeof(StoreManager));
	}

	static void Obb()
	{
		// The Scroll object is a separate root object, not a child of OBBDownloader.
		Add<OBBDownloader>(Make("OBBDownloader", null, typeof(PlayMakerFSM)), o => {
			o.scroll = Add<Scrollbar>(Make("Scroll"));
			o.background = Resources.Load<Texture2D>("img/blank");
		});
	}

	static Animator PopupAnimator(GameObject go)
	{
		// Sets the show and hide entries of the Animator's Transitions table to states of the same
		// names; the blocked popup's panel maps them to PanelResetSave_show and
		// PanelResetSave_hide instead.
		return Add<Animator>(go, a => { a.Transitions["show"] = "show"; a.Transitions["hide"] = "hide"; });
	}

	static void MainMenu()
	{
		Camera();
		Make("GameManager", null, typeof(GameManager));
		GameObject mainMenu = Make("MainMenu", null, typeof(MainMenuManager), typeof(PlayMakerFSM));
		Make("MusicToggle", null, typeof(PlayMakerFSM));
		Make("LangManager", null, typeof(LangManager));
		Make("ResetDataAccess", null, typeof(ResetDataAccess));
		Label("Title", null, "menu_title").gameObject.AddComponent<UIDynamicText>();
		GameObject url = Make("ButtonURL", null, typeof(BoxCollider2D));
		url.transform.position = new Vector3(4, -3, 0);
		Add<ButtonURL>(url, b => b.url = "http://localhost/");

		GameObject flag = Make("Flag");
		GameObject blocked = Make("BlockedPopup");
		Add<Animator>(Make("Panel", blocked), a => { a.Transitions["show"] = "PanelResetSave_show"; a.Transitions["hide"] = "PanelResetSave_hide"; });

		GameObject popups = Make("PopupManager", null, typeof(AudioSource));
		// The click blocker starts inactive.
		GameObject blocker = Make("ClickBlocker", popups, typeof(Image), typeof(ClickBlockerFader));
		blocker.SetActive(false);
		PopupManager manager = Add<PopupManager>(popups, p => {
			p.FallSound = Clip("sounds/blank");
			p.ClickBlocker = blocker.GetComponent<ClickBlockerFader>();
			p.PopupMobile = Make("PopupMobile", popups);
			p.PopupTablette = Make("PopupTablette", popups);
			p.Flag = flag;
		});
		// Both popup roots are deactivated only after PopupManager's setter has stored them, so
		// the manager keeps references to inactive objects.
		manager.PopupMobile.SetActive(false);
		manager.PopupTablette.SetActive(false);

		GameObject gate = Make("ParentalGatePopup", popups);
		PopupAnimator(gate);
		Label("TextOp", gate, "");
		// Three answer buttons, each with a Text child named after it, for example
		// ParentalGateAnswer2 holding ParentalGateAnswer2Text.
		for (int i = 1; i <= 3; i++) Label("ParentalGateAnswer" + i + "Text", Make("ParentalGateAnswer" + i, gate, typeof(Button)), "");
		ParentalGateController gateController = Add<ParentalGateController>(gate, g => g.PopupName = "ParentalGatePopup");

		// Builds the same in-app popup under both roots; the name tells tablet from mobile, and
		// both share one parental gate controller and the one PopupManager.
		foreach (GameObject root in new[] { manager.PopupTablette, manager.PopupMobile }) {
			string name = root == manager.PopupTablette ? "InAppPopupTablette" : "InAppPopupMobile";
			GameObject popup = Make(name, root);
			PopupAnimator(popup);
			Label("Price", Make("PriceContainer", popup), "");
			InAppPopup inApp = Add<InAppPopup>(popup, p => { p.PopupName = name; p.ParentalGateController = gateController; p.PopupManager = manager; });
			Wire(Make(name + "Buy", popup), inApp.OnBuyClick);
			Wire(Make(name + "Close", popup), inApp.HidePopup);
		}

		GameObject restore = Make("RestorePanel", popups);
		PopupAnimator(restore);
		Make("Animator", Make("Loading", restore), typeof(Animator));
		GameObject ok = Make("ResetSaveOk", restore);
		Label("Message", restore, "");
		RestorePanel restorePanel = Add<RestorePanel>(restore, r => r.PopupName = "RestorePanel");
		Wire(ok, restorePanel.HidePopup);

		GameObject quit = Make("QuitPopup", popups);
		PopupAnimator(quit);
		Add<QuitPopup>(quit, q => { q.PopupName = "QuitPopup"; q.FSM = mainMenu.GetComponent<PlayMakerFSM>(); });

		GameObject buy = Make("BuyButton");
		// The buy button always asks for the tablet popup by name.
		Wire(buy, () => manager.AddPopup("InAppPopupTablette"));
		// StoreManager is looked up when the button is clicked, not when the scene is built.
		Wire(Make("RestoreButton"), () => UnityEngine.Object.FindObjectOfType<StoreManager>().RestoreTransactions());

		GameObject cities = Make("CityButtons");
		for (int i = 0; i < Towns.Length; i++) {
			string town = Towns[i];
			GameObject icon = Make(town + "Icon");
			// For example, index 2 (If) sits at (-1, 1).
			icon.transform.position = new Vector3(i * 2 - 5, 1, 0);
			Make(town + "_in", icon);
			Make(town + "_out", icon);
			Make(town + "Marker", icon);
			CityMapIcon mapIcon = Add<CityMapIcon>(icon);

			GameObject button = Make(town + "Button", cities, typeof(Image), typeof(AudioSource));
			Label("Text", button, town);
			Make("BuyIcon", button);
			// Each city button holds its town's name and the map icon of the same index, and its
			// click runs CityButton.OnClick through Wire.
			CityButton cityButton = Add<CityButton>(button, c => {
				c.CityName = town;
				c.LinkedIcon = mapIcon;
				c.FirstClick = Clip("sounds/blank");
				c.SecondClick = Clip("sounds/blank");
			});
			Wire(button, cityButton.OnClick);
		}
		// The initializer sits on the CityButtons parent and gets the flag, the buy button and the
		// blocked popup built above.
		Add<CityButtonInitiliazer>(cities, c => { c.Flag = flag; c.BuyButton = buy; c.BlockedPopup = blocked; });
	}

	static void Loader()
	{
		Label("TextLoader", null, "");
		Make("LoaderManager", null, typeof(LoaderManager));
	}

	static void Cutscene()
	{
		Make("LevelManagerCutscene", null, typeof(PlayMakerFSM));
		Camera();
		GameObject skip = Make("ButtonSkip");
		skip.SetActive(false);
		GameObject showSkip = Make("ButtonShowSkip");
		GameObject canvasText = Make("CanvasText", null, typeof(RectTransform));
		GameObject cutscene = Make("Cutscene", null, typeof(RectTransform));
		// The parser is built with DebugName Reims and the two skip buttons; ButtonSkip starts
		// inactive, and ButtonShowSkip's click calls ShowSkip.
		CutsceneContentParser parser = Add<CutsceneContentParser>(cutscene, c => {
			c.DebugName = "Reims";
			c.ButtonSkip = skip;
			c.ButtonShowSkip = showSkip;
			c.CanvasText = canvasText;
		});
		Wire(showSkip, parser.ShowSkip);
		Wire(skip, parser.ChangeLevel);
	}
}
