// The host's part: what the Unity player and editor would do. It declares the project's layers,
// registers the scenes, starts the program and runs the typed commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start has to run before Execute: it sets the platform values, declares the layers and registers
/// the scene builders that the load, add and click commands rely on.
/// </summary>
public static class Host
{
	/// <summary>A desktop build: the stages use the KeyboardController.</summary>
	public static bool Keyboard;

	/// <summary>
	/// A fresh start of the program: options, then the scene named last. The engine and the
	/// scripts' static events start empty, as in a new process.
	/// </summary>
	public static void Start(params string[] args)
	{
		Engine.Reset();
		// Goes through every type in the assemblies that hold DataManager and PlayMakerFSM and
		// sets to null each static field whose type is a delegate or a UnityEngine.Object, which
		// clears static events and object references; const and readonly fields and fields of open
		// generic types are skipped, and static fields of other types keep their values.
		foreach (Type type in typeof(DataManager).Assembly.GetTypes().Concat(typeof(PlayMakerFSM).Assembly.GetTypes()))
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly && !type.IsGenericTypeDefinition && (typeof(Delegate).IsAssignableFrom(f.FieldType) || typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)))
					f.SetValue(null, null);
		// GetFullPath resolves "save" against the process's current directory, and --data replaces
		// it in the same way.
		Application.persistentDataPath = Path.GetFullPath("save");
		Application.platform = RuntimePlatform.LinuxPlayer;
		Application.systemLanguage = SystemLanguage.French;
		Screen.width = 1024; Screen.height = 768; Screen.dpi = 132;
		Keyboard = false;
		string scene = null;
		// Options are read left to right, and each one takes its values by advancing i, so
		// "--screen 800 600 96 scn_main_menu" reads three numbers and then the scene; an option
		// missing its value throws IndexOutOfRangeException, and when several plain words are
		// given the last one becomes the scene.
		for (int i = 0; i < args.Length; i++) {
			switch (args[i]) {
				case "--data": Application.persistentDataPath = Path.GetFullPath(args[++i]); break;
				// The dpi is parsed with the invariant culture, so "96.5" reads the same on any
				// machine.
				case "--screen": Screen.width = int.Parse(args[++i]); Screen.height = int.Parse(args[++i]); Screen.dpi = float.Parse(args[++i], CultureInfo.InvariantCulture); break;
				// Enum.Parse needs an exact SystemLanguage member name such as English and throws
				// on any other word.
				case "--lang": Application.systemLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), args[++i]); break;
				case "--android": Application.platform = RuntimePlatform.Android; break;
				case "--keyboard": Keyboard = true; break;
				// With no plain word at all, scene stays null and that null is what LoadScene
				// receives.
				default: scene = args[i]; break;
			}
		}
		// Runs after the options so that a folder given with --data is the one created;
		// CreateDirectory does nothing if the folder already exists.
		Directory.CreateDirectory(Application.persistentDataPath);
		// The layers are declared before any scene loads because the stage builders look up
		// SalamandreFollower and MouseCollider with LayerMask.NameToLayer.
		Engine.DeclareLayer(8, "Salamandre");
		Engine.DeclareLayer(9, "SalamandreFollower");
		Engine.DeclareLayer(10, "MouseCollider");
		// The builders must be registered before LoadScene, which finds its scene by name.
		Scenes.Register();
		Engine.LoadScene(scene);
	}

	/// <summary>Runs one command; returns what it prints.</summary>
	public static string Execute(string line)
	{
		// rest is the trimmed line with its first word cut off, so names containing spaces
		// survive: "show  City Buttons" gives rest "City Buttons", while words splits on spaces
		// and drops the empty pieces.
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// A blank or all-space line prints nothing and runs no frame.
		if (words.Length == 0) return "";
		string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
		switch (words[0]) {
			// Commands index words directly, so a missing argument throws
			// IndexOutOfRangeException, which Program's loop prints as "command failed".
			case "frames": Engine.Frames(int.Parse(words[1])); return "";
			// The value times 60, rounded up: "wait 0.5" runs 30 frames and "wait 0.51" runs
			// ceil(30.6) = 31.
			case "wait": Engine.Frames((int)Math.Ceiling(float.Parse(words[1], CultureInfo.InvariantCulture) * 60)); return "";
			case "click": Click(rest); return "";
			case "key":
				// Any word other than LEFT holds the right arrow; the key stays down for the given
				// number of frames and is released with no frame run after the release.
				KeyCode key = words[1] == "LEFT" ? KeyCode.LeftArrow : KeyCode.RightArrow;
				Input.SetKey(key, true);
				Engine.Frames(int.Parse(words[2]));
				Input.SetKey(key, false);
				return "";
			case "mouse":
				// For down, world x and y are turned into a screen point through Camera.main; up
				// releases at the last mouse position. Either way one frame runs so scripts can
				// see the change.
				if (words[1] == "down") Input.SetMouse(Camera.main.WorldToScreenPoint(new Vector3(Number(words[2]), Number(words[3]), 0)), true);
				else Input.SetMouse(Input.mousePosition, false);
				Engine.Frame();
				return "";
			// Everything after the method name is joined with single spaces, so repeated spaces
			// inside the argument collapse to one.
			case "send": Send(words[1], words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null); Engine.Frame(); return "";
			case "load": Engine.LoadScene(words[1]); Engine.Frame(); return "";
			case "add": Engine.LoadScene(words[1], true); Engine.Frame(); return "";
			// Uses rest, so the name may contain spaces, and Find can also return an inactive
			// object.
			case "destroy": UnityEngine.Object.Destroy(Find(rest)); Engine.Frame(); return "";
			// Sets a bool variable on the object's PlayMakerFSM; bool.Parse accepts true or false
			// in any letter case and throws on anything else.
			case "fsm": Find(words[1]).GetComponent<PlayMakerFSM>().FsmVariables.GetFsmBool(words[2]).Value = bool.Parse(words[3]); Engine.Frame(); return "";
			case "active": Find(words[1]).SetActive(bool.Parse(words[2])); Engine.Frame(); return "";
			case "move":
				Transform moved = Find(words[1]).transform;
				// Only x and y change; the object keeps its z.
				moved.position = new Vector3(Number(words[2]), Number(words[3]), moved.position.z);
				Engine.Frame();
				return "";
			// show and save only read state and run no frame.
			case "show": return Show(Find(rest));
			case "save": return Save();
			default: return "unknown command: " + words[0] + "\n";
		}
	}

	/// <summary>
	/// Invariant parsing, so "1.5" reads as one and a half whatever the process culture is.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>An active object by name, else an inactive one.</summary>
	public static GameObject Find(string name)
	{
		// Tries GameObject.Find first and then the first entry in Engine.Objects with that exact
		// name; the throw expression makes a failing command report the missing name.
		return GameObject.Find(name) ?? Engine.Objects.FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("no object named " + name);
	}

	// A UI button, else an IMGUI button, else the object's collider under the mouse. A UI click
	// that a raycast filter refuses passes through to the world.
	static void Click(string name)
	{
		// Only the first branch and the collider branch use go; the IMGUI branch is taken only
		// when this lookup finds nothing.
		GameObject go = GameObject.Find(name);
		Button button = go == null ? null : go.GetComponent<Button>();
		// The click counts as refused if any ICanvasRaycastFilter on the object or on one of its
		// ancestors rejects the current mouse position against Camera.main.
		bool refused = go != null && go.GetComponentsInParent().OfType<ICanvasRaycastFilter>().Any(f => !f.IsRaycastLocationValid(Input.mousePosition, Camera.main));
		// The order is press, frame, release, onClick, frame, with PointerOverUI held true across
		// both frames so that world scripts see the pointer over the UI the whole time.
		if (button != null && !refused) {
			Engine.PointerOverUI = true;
			Input.SetMouse(Input.mousePosition, true);
			Engine.Frame();
			Input.SetMouse(Input.mousePosition, false);
			button.onClick.Invoke();
			Engine.Frame();
			Engine.PointerOverUI = false;
		}
		else if (go == null && Engine.GuiLabels.Contains(name)) {
			Engine.ClickGui(name);
			Engine.Frame();
		}
		else {
			// This branch takes a refused button, an object with no Button, or an object only Find
			// can reach; it presses at the screen point of the Collider2D's bounds centre, or at
			// the current mouse position when there is no collider, and releases with
			// Input.mousePosition one frame later.
			Collider2D collider = (go ?? Find(name)).GetComponent<Collider2D>();
			Input.SetMouse(collider == null ? Input.mousePosition : Camera.main.WorldToScreenPoint(collider.bounds.center), true);
			Engine.Frame();
			Input.SetMouse(Input.mousePosition, false);
			Engine.Frame();
		}
	}

	/// <summary>
	/// Collects the components of the object itself first and then those of each ancestor up to the
	/// root.
	/// </summary>
	static Component[] GetComponentsInParent(this GameObject go)
	{
		var list = new List<Component>();
		for (Transform t = go.transform; t != null; t = t.parent) list.AddRange(t.gameObject.GetComponents<Component>());
		return list.ToArray();
	}

	// What an FSM action, an animation event or an inspector listener does: the argument is read as
	// the method's parameter type; one that names an object passes that object's component.
	static void Send(string name, string method, string arg)
	{
		// Used by the send command.
		GameObject go = Find(name);
		object value = null;
		if (arg != null) {
			// Looks in every MonoBehaviour on the object, including non-public methods, for the
			// first method with this name and one parameter; it only decides how the argument is
			// parsed, and with no match the argument stays a string.
			MethodInfo m = go.GetComponents<MonoBehaviour>().SelectMany(c => c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == 1);
			Type type = m == null ? typeof(string) : m.GetParameters()[0].ParameterType;
			// For example, "1.5" becomes 1.5f for a float parameter, while for a Component
			// parameter "Key" becomes the component of that type on the object named Key, which
			// may be null.
			if (type == typeof(int)) value = int.Parse(arg);
			else if (type == typeof(float)) value = Number(arg);
			else if (type == typeof(bool)) value = bool.Parse(arg);
			else if (type == typeof(GameObject)) value = Find(arg);
			else if (typeof(Component).IsAssignableFrom(type)) value = Find(arg).GetComponent(type);
			else value = arg;
		}
		// When no argument is given, value stays null and SendMessage receives null.
		go.SendMessage(method, value);
	}

	/// <summary>The object's active flag and position, and its components' public state of plain types.</summary>
	public static string Show(GameObject go)
	{
		// The output has one header line, then one line per component except Transform.
		var s = new StringBuilder();
		s.AppendLine(go.name + " active=" + go.activeInHierarchy + " position=" + go.transform.position);
		foreach (Component c in go.GetComponents<Component>()) {
			if (c is Transform) continue;
			s.Append("  " + c.GetType().Name + ":");
			// A PlayMakerFSM lists its bool variables and then its string variables before its
			// reflected members.
			if (c is PlayMakerFSM fsm) {
				foreach (var v in fsm.FsmVariables.Bools) s.Append(" " + v.Key + "=" + v.Value.Value);
				foreach (var v in fsm.FsmVariables.Strings) s.Append(" " + v.Key + "=" + v.Value.Value);
			}
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
			foreach (MemberInfo m in c.GetType().GetFields(flags).Cast<MemberInfo>().Concat(c.GetType().GetProperties(flags))) {
				// Members declared by Component and UnityEngine.Object are skipped, along with
				// isActiveAndEnabled, so each line shows only the component's own state.
				if (m.DeclaringType == typeof(Component) || m.DeclaringType == typeof(UnityEngine.Object) || m.Name == "isActiveAndEnabled") continue;
				object value;
				// A getter that throws skips its member, and an indexer gives null, which Plain
				// turns into no output.
				try { value = m is FieldInfo f ? f.GetValue(c) : ((PropertyInfo)m).GetIndexParameters().Length == 0 ? ((PropertyInfo)m).GetValue(c) : null; }
				catch (Exception) { continue; }
				string text = Plain(value);
				// Only values that Plain can render are printed; all others leave the member out.
				if (text != null) s.Append(" " + m.Name + "=" + text);
			}
			s.AppendLine();
		}
		return s.ToString();
	}

	static string Plain(object value)
	{
		// Returns null for anything it won't render, and callers drop that member.
		switch (value) {
			case null: return null;
			case string text: return "\"" + text + "\"";
			case UnityEngine.Object o: return o ? o.name : null;
			// A list prints in brackets only if every item renders, so a float array {0.5, 1.5}
			// gives "[0.5,1.5]", while one unrenderable item drops the whole member; dictionaries
			// are left out.
			case IEnumerable list when !(value is IDictionary) && !(value is Transform):
				var items = list.Cast<object>().Select(Plain).ToList();
				return items.Contains(null) ? null : "[" + string.Join(",", items) + "]";
		}
		Type t = value.GetType();
		// && binds tighter than ||, so the namespace test applies only together with IsValueType:
		// primitives, enums and UnityEngine structs such as Vector3 are printed with the invariant
		// culture.
		return t.IsPrimitive || t.IsEnum || t.Namespace == "UnityEngine" && t.IsValueType ? Convert.ToString(value, CultureInfo.InvariantCulture) : null;
	}

	/// <summary>The saved GameData: each town's state, its stages' states and found objects.</summary>
	public static string Save()
	{
		// Reads the live GameData through DataManager.Instance, so the save command needs a scene
		// that has made a DataManager.
		GameData data = DataManager.Instance.GetGameData();
		var s = new StringBuilder();
		s.AppendLine("bought=" + data.GameBought + " music=" + data.MusicIsOn + " local=" + data.Local);
		foreach (CityData city in data.CityDataList) {
			s.AppendLine(city.Name + " " + city.State);
			// HiddenObjects maps each token to a found flag, and only the tokens whose flag is
			// true are listed, in the dictionary's order.
			foreach (StageData stage in city.StageList)
				s.AppendLine("  " + stage.Name + " " + stage.State + " found=[" + string.Join(",", stage.HiddenObjects.Where(o => o.Value).Select(o => o.Key)) + "]");
		}
		return s.ToString();
	}
}
