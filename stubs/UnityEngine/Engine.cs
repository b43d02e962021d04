// Stand-in for the Unity engine (not Unity's code): the player loop, scenes, prefabs, cloning and
// coroutines. Engine is the host's side (what the Unity player does); the rest is Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static int building, buildingPrefab;
		static readonly List<Component> pending = new List<Component>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> sceneOrder = new List<string>();
		static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static string pendingLevel;
		internal static AsyncOperation pendingAsync;
		static List<GameObject> mouseTargets = new List<GameObject>();

		/// <summary>Every line the game logged, in order (Debug.Log, LogError as "ERROR: ...").</summary>
		public static readonly List<string> Log = new List<string>();
		/// <summary>Whether the press now going on is over UI (EventSystem.IsPointerOverGameObject).</summary>
		public static bool PointerOverUI;
		internal static string guiClick;
		internal static List<string> guiDrawn = new List<string>();
		internal static Dictionary<int, string> layerNames = new Dictionary<int, string> {
			{ 0, "Default" }, { 1, "TransparentFX" }, { 2, "Ignore Raycast" }, { 4, "Water" }, { 5, "UI" } };

		public static void DeclareLayer(int index, string name) { layerNames[index] = name; }
		public static void RegisterScene(string name, Action build) { if (!scenes.ContainsKey(name)) sceneOrder.Add(name); scenes[name] = build; }
		public static void RegisterPrefab(string path, Func<GameObject> build) { prefabBuilders[path] = build; }
		/// <summary>The scene's objects, inactive ones too, in creation order.</summary>
		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }
		public static IEnumerable<string> GuiLabels { get { return guiDrawn; } }
		public static void ClickGui(string label) { guiClick = label; }

		/// <summary>Builds an object outside the scene: it is found and updated only once copied in.</summary>
		public static GameObject MakePrefab(Func<GameObject> build)
		{
			buildingPrefab++;
			try { return build(); } finally { buildingPrefab--; }
		}

		internal static GameObject LoadPrefab(string path)
		{
			if (!prefabs.ContainsKey(path) && prefabBuilders.ContainsKey(path)) prefabs[path] = MakePrefab(prefabBuilders[path]);
			return prefabs.ContainsKey(path) ? prefabs[path] : null;
		}

		/// <summary>Destroys every object, DontDestroyOnLoad ones too, and clears input and time.</summary>
		public static void Reset()
		{
			DestroyNow(objects.Where(go => go.transform.parent == null).ToArray());
			objects.Clear(); destroyQueue.Clear(); coroutines.Clear(); pending.Clear(); Physics2D.contacts.Clear(); mouseTargets.Clear();
			prefabs.Clear(); Log.Clear(); guiDrawn.Clear();
			pendingLevel = null; pendingAsync = null; guiClick = null; PointerOverUI = false;
			building = buildingPrefab = 0;
			Time.Reset(); Input.Reset(); Resources.cache.Clear();
			Random.seed = 0;
			Application.loadedLevelName = null;
			AudioListener.volume = 1f;
		}

		/// <summary>Loads a level now: destroys all but DontDestroyOnLoad objects, builds the scene.</summary>
		public static void LoadScene(string name, bool additive = false)
		{
			if (!scenes.ContainsKey(name)) { Debug.LogError("Level '" + name + "' couldn't be loaded because it is not in the build settings."); return; }
			if (!additive) {
				DestroyNow(objects.Where(go => !go.dontDestroy && go.transform.parent == null).ToArray());
				Application.loadedLevelName = name;
			}
			Build(scenes[name]);
			if (!additive) foreach (GameObject go in objects.ToArray()) go.SendMessage("OnLevelWasLoaded", sceneOrder.IndexOf(name), SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>Runs a builder; Awake and OnEnable of what it makes wait until it returns.</summary>
		static void Build(Action build)
		{
			building++;
			try { build(); } finally { building--; }
			if (building > 0) return;
			foreach (Component c in pending.ToArray()) {
				pending.Remove(c);
				if (c && c.gameObject.activeInHierarchy) Wake(c);
			}
		}

		internal static Type FindType(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
				.Where(t => t.Name == name && typeof(Component).IsAssignableFrom(t)).OrderBy(t => t.Namespace == "UnityEngine" ? 0 : 1).FirstOrDefault();
		}

		internal static void Attach(GameObject go, Component c)
		{
			c._gameObject = go;
			go.components.Add(c);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (go.GetComponent(rc.m_Type0) == null) AddComponent(go, rc.m_Type0);
			if (type.IsInstanceOfType(go.transform)) return go.transform;
			var c = (Component)Activator.CreateInstance(type, true);
			if (c is Transform t) {
				// A RectTransform takes the place of the plain Transform, keeping its place.
				Transform old = go.transform;
				t._gameObject = go;
				t.localPosition = old.localPosition;
				go.components[0] = t;
				t._parent = old._parent;
				if (old._parent != null) old._parent.children[old._parent.children.IndexOf(old)] = t;
				foreach (Transform child in old.children) { child._parent = t; t.children.Add(child); }
				return t;
			}
			Attach(go, c);
			if (!go.isPrefab && go.activeInHierarchy) { if (building > 0) pending.Add(c); else Wake(c); }
			return c;
		}

		static void Wake(Component c)
		{
			if (c.awoken) return;
			c.awoken = true;
			if (c is MonoBehaviour) { Message(c, "Awake"); if (((Behaviour)c).enabled && c) Message(c, "OnEnable"); }
		}

		internal static void Activate(GameObject go)
		{
			if (go.isPrefab) return;
			foreach (Component c in go.GetComponentsInChildren<Component>()) {
				if (building > 0) { if (!c.awoken && !pending.Contains(c)) pending.Add(c); }
				else if (!c.awoken) Wake(c);
				else if (c is MonoBehaviour b && b.enabled) Message(c, "OnEnable");
			}
		}

		internal static void Disable(Component c) { if (c.awoken && c is MonoBehaviour b && b.enabled) Message(c, "OnDisable"); }

		internal static MethodInfo FindMethod(Type type, string name, bool withArgument)
		{
			string key = type.FullName + "." + name + withArgument;
			if (!methods.TryGetValue(key, out MethodInfo m)) {
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == name && x.GetParameters().Length <= (withArgument ? 1 : 0))
						.OrderBy(x => x.GetParameters().Length).FirstOrDefault();
				methods[key] = m;
			}
			return m;
		}

		// The one-parameter method that takes a value of this type.
		internal static MethodInfo FindMethod(Type type, string name, Type argument)
		{
			for (Type t = type; t != null; t = t.BaseType) {
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsAssignableFrom(argument));
				if (m != null) return m;
			}
			return null;
		}

		internal static void Message(Component c, string name) { MethodInfo m = FindMethod(c.GetType(), name, false); if (m != null) Call(c, m, null); }

		internal static void Call(Component c, MethodInfo m, object[] args)
		{
			if (args == null && m.GetParameters().Length == 1) args = new object[] { m.GetParameters()[0].HasDefaultValue ? m.GetParameters()[0].DefaultValue : null };
			try { m.Invoke(c, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
		}

		/// <summary>One frame: Start, FixedUpdate, physics, mouse, Update, coroutines, LateUpdate, OnGUI, end of frame.</summary>
		public static void Frame()
		{
			Time.Advance();
			// Behaviours made by a Start start in the same frame.
			for (bool again = true; again;) {
				again = false;
				ForEach(b => { if (!b.started) { b.started = again = true; Message(b, "Start"); } });
			}
			if (Time.timeScale > 0) {
				// FixedUpdate runs exactly once per frame here; Unity runs it on a fixed timestep,
				// so a frame may hold none or several.
				ForEach(b => Message(b, "FixedUpdate"));
				Physics2D.Step();
			}
			MouseMessages();
			ForEach(b => Message(b, "Update"));
			RunCoroutines(false);
			ForEach(b => Message(b, "LateUpdate"));
			guiDrawn.Clear();
			// OnGUI is called once a frame here; Unity calls it several times a frame, once per
			// GUI event such as layout and repaint.
			ForEach(b => Message(b, "OnGUI"));
			guiClick = null;
			RunCoroutines(true);
			foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
			destroyQueue.Clear();
			if (pendingAsync != null && pendingAsync.allowSceneActivation && pendingAsync.progress >= 0.9f) {
				AsyncOperation op = pendingAsync;
				pendingAsync = null;
				LoadScene(op.level);
				op.isDone = true;
				op.progress = 1f;
			}
			else if (pendingAsync != null) pendingAsync.progress = Math.Min(0.9f, pendingAsync.progress + 0.3f);
			if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; LoadScene(level); }
			Input.EndFrame();
		}

		public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

		static void ForEach(Action<MonoBehaviour> call)
		{
			foreach (GameObject go in objects.ToArray()) {
				if (!go || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour b && b && b.awoken && b.enabled && go.activeInHierarchy) call(b);
			}
		}

		static void MouseMessages()
		{
			if (Input.GetMouseButtonDown(0) && Camera.main != null) {
				Vector3 p = Camera.main.ScreenPointToRay(Input.mousePosition).origin;
				// Every object with a 2D collider under the point gets OnMouseDown, whatever its
				// layer; Unity skips objects on the Ignore Raycast layer.
				mouseTargets = Physics2D.Overlapping(p, ~0).Select(c => c.gameObject).Distinct().ToList();
				foreach (GameObject go in mouseTargets) go.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
			}
			if (Input.GetMouseButtonUp(0)) {
				foreach (GameObject go in mouseTargets) if (go) go.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
				mouseTargets.Clear();
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o is GameObject go) DestroyNow(new[] { go });
			else if (o is Component c && c) {
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				if (c.awoken && c is MonoBehaviour) { Disable(c); Message(c, "OnDestroy"); }
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else if (o) o.destroyed = true;
		}

		// OnDestroy reaches every object of the batch before any of them is gone.
		static void DestroyNow(IEnumerable<GameObject> roots)
		{
			List<GameObject> all = roots.Where(r => r).SelectMany(r => r.GetComponentsInChildren<Transform>(true)).Select(t => t.gameObject).ToList();
			foreach (GameObject go in all)
				foreach (Component c in go.components.ToArray())
					if (c.awoken && c is MonoBehaviour && c) { if (go.activeInHierarchy) Disable(c); Message(c, "OnDestroy"); }
			foreach (GameObject go in all) {
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
				objects.Remove(go);
			}
			foreach (GameObject root in roots) if (root.transform._parent != null) root.transform._parent.children.Remove(root.transform);
			coroutines.RemoveAll(r => !r.owner);
		}

		// Instantiate: copies a hierarchy and its components' fields, and points references to
		// objects inside the copy at the copy's own.
		internal static Object Clone(Object original)
		{
			GameObject root = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(root, null, map);
			copy.name = root.name + "(Clone)";
			foreach (var pair in map.ToArray())
				if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
			if (!copy.isPrefab && copy.activeInHierarchy) Activate(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name, true) { layer = source.layer };
			map[source] = go;
			foreach (Component c in source.components) {
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				Attach(go, n);
				map[c] = n;
			}
			if (!source.activeSelf) go.SetActive(false);
			go.transform.SetParent(parent, false);
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType) {
				bool engine = t.Assembly == typeof(Engine).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// Fields of game types are copied only when public, so a private field marked
					// SerializeField keeps its default in the copy, unlike Unity's Instantiate,
					// which copies it.
					if (f.IsNotSerialized || (!engine && !f.IsPublic)) continue;
					// A list or array whose items are not Objects ends up as the same instance in
					// original and copy here; Unity's Instantiate gives the copy its own.
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object n) ? n : o;
			if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType())) {
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0])) {
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			coroutines.Add(c);
			c.Advance();
			return c;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.done || !c.owner || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
				if ((c.waiting is WaitForEndOfFrame) == endOfFrame && c.Ready()) c.Advance();
			}
			coroutines.RemoveAll(c => c.done);
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waiting;
		internal int frame;
		internal float until;
		internal bool done;

		internal bool Ready()
		{
			if (Time.frameCount <= frame && !(waiting is WaitForEndOfFrame)) return false;
			if (waiting is WaitForSeconds) return Time.time >= until;
			if (waiting is AsyncOperation op) return op.isDone;
			if (waiting is Coroutine co) return co.done;
			return true;
		}

		internal void Advance()
		{
			while (stack.Count > 0) {
				IEnumerator e = stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); done = true; return; }
				if (!more) { stack.Pop(); continue; }
				if (e.Current is IEnumerator inner) { stack.Push(inner); continue; }
				waiting = e.Current;
				frame = Time.frameCount;
				if (waiting is WaitForSeconds w) until = Time.time + w.seconds;
				return;
			}
			done = true;
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		internal string level;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance()
		{
			frameCount++;
			// Every frame lasts a fixed sixtieth of a second, scaled by timeScale, and the
			// unscaled clock also steps by exactly a sixtieth; Unity measures the real time
			// between frames.
			deltaTime = timeScale / 60f;
			time += deltaTime;
			realtimeSinceStartup += 1f / 60f;
		}

		internal static void Reset() { timeScale = 1f; deltaTime = time = realtimeSinceStartup = 0; frameCount = 0; }
	}

	public enum SystemLanguage { English, French, Spanish, German }

	public enum RuntimePlatform { Android, LinuxPlayer }

	public static class Application
	{
		public static string persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "persistent");
		public static string dataPath = FindAssets();
		/// <summary>
		/// Language and platform are fixed values, French and LinuxPlayer, until the host sets
		/// them; Unity reports the device's.
		/// </summary>
		public static SystemLanguage systemLanguage = SystemLanguage.French;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		/// <summary>
		/// Only stored: frames still advance by a sixtieth of a second whatever this holds, while
		/// Unity paces its frames by it.
		/// </summary>
		public static int targetFrameRate = -1;
		public static string loadedLevelName { get; internal set; }

		// The project's Assets folder: the nearest one above the running program.
		static string FindAssets()
		{
			for (var d = new System.IO.DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
				if (System.IO.Directory.Exists(System.IO.Path.Combine(d.FullName, "Assets"))) return System.IO.Path.Combine(d.FullName, "Assets");
			return "Assets";
		}

		/// <summary>The level loads at the end of this frame.</summary>
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			Engine.pendingAsync = new AsyncOperation { level = name };
			return Engine.pendingAsync;
		}

		/// <summary>
		/// Only logs the address; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1024 by 768 screen at 132 dpi until the host changes it; Unity reports the
		/// actual display.
		/// </summary>
		public static int width = 1024;
		public static int height = 768;
		public static float dpi = 132;
		public static int sleepTimeout;
	}

	public enum KeyCode { RightArrow = 275, LeftArrow = 276 }

	public static class Input
	{
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static bool pressed, wasPressed;
		public static Vector3 mousePosition { get; private set; }

		/// <summary>The host's side: keys held, the pointer (screen pixels) and the left button.</summary>
		public static void SetKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }
		public static void SetMouse(Vector3 screenPosition, bool buttonDown) { mousePosition = screenPosition; pressed = buttonDown; }

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		/// <summary>
		/// Only button 0 is ever down in this stub; Unity also reports the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && pressed; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && pressed && !wasPressed; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !pressed && wasPressed; }

		internal static void EndFrame() { wasPressed = pressed; }
		internal static void Reset() { keys.Clear(); pressed = wasPressed = false; mousePosition = Vector3.zero; }
	}

	public static class Debug
	{
		static void Write(string line) { Engine.Log.Add(line); Console.WriteLine(line); }
		public static void Log(object message) { Write(message + ""); }
		public static void LogError(object message) { Write("ERROR: " + message); }
		public static void LogException(Exception exception) { Write("EXCEPTION: " + exception); }
	}

	public class TextAsset : Object
	{
		public TextAsset() { }
		public TextAsset(string text) { this.text = text; }
		public string text { get; internal set; }
	}

	/// <summary>Loads files under Application.dataPath + "/Resources", any extension, or registered prefabs.</summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type type)
		{
			if (type == typeof(GameObject)) return Engine.LoadPrefab(path);
			string key = path + "|" + type.Name;
			if (cache.TryGetValue(key, out Object found)) return found;
			string full = System.IO.Path.Combine(Application.dataPath, "Resources", path);
			string dir = System.IO.Path.GetDirectoryName(full);
			string file = System.IO.Directory.Exists(dir)
				? System.IO.Directory.GetFiles(dir, System.IO.Path.GetFileName(full) + ".*").OrderBy(f => f).FirstOrDefault() : null;
			Object asset = null;
			string name = System.IO.Path.GetFileName(path);
			switch (file == null ? "" : System.IO.Path.GetExtension(file).ToLowerInvariant()) {
				case ".txt": case ".xml":
					asset = new TextAsset { text = System.IO.File.ReadAllText(file), name = name }; break;
				case ".png":
					byte[] png = System.IO.File.ReadAllBytes(file);
					var texture = new Texture2D(BigEndian(png, 16), BigEndian(png, 20)) { name = name };
					asset = type == typeof(Sprite) ? (Object)new Sprite { name = name } : texture; break;
				case ".wav":
					asset = AudioClip.FromWav(name, System.IO.File.ReadAllBytes(file)); break;
			}
			if (asset != null && !type.IsInstanceOfType(asset)) asset = null;
			cache[key] = asset;
			return asset;
		}

		static int BigEndian(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }
	}

	/// <summary>Reads a "file://" address; any other gives an error.</summary>
	public class WWW : YieldInstruction
	{
		public string error { get; private set; }
		/// <summary>
		/// Always 1 here; Unity's progress follows the download.
		/// </summary>
		public float progress { get { return 1f; } }

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			var www = new WWW();
			string path = url.StartsWith("file://") ? url.Substring(7) : null;
			if (path == null || !System.IO.File.Exists(path)) www.error = "Couldn't open " + url;
			return www;
		}
	}

	public class GUISkin : Object { }

	/// <summary>Records what is drawn this frame; Button returns true once after the host clicks its label.</summary>
	public static class GUI
	{
		public static Color backgroundColor = Color.white;

		/// <summary>
		/// The rectangle is ignored and only the text is recorded; nothing is drawn.
		/// </summary>
		public static void Label(Rect position, string text) { Engine.guiDrawn.Add(text); }

		public static bool Button(Rect position, string text)
		{
			Engine.guiDrawn.Add(text);
			if (Engine.guiClick != text) return false;
			Engine.guiClick = null;
			return true;
		}
	}

	public struct LayerMask
	{
		public static int NameToLayer(string layerName)
		{
			foreach (var pair in Engine.layerNames) if (pair.Value == layerName) return pair.Key;
			return -1;
		}

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string n in layerNames) if (NameToLayer(n) >= 0) mask |= 1 << NameToLayer(n);
			return mask;
		}
	}
}
