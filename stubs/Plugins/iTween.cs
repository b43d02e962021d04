// Stand-in for the iTween plug-in (not its code): a tween is a component on its object that eases a
// position, scale or rotation to a target, or shakes it, then sends "oncomplete".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInOutQuad, easeInCubic, easeInQuint, easeInCirc, easeOutCirc, easeInBack, easeOutBack }

	public string type;
	Hashtable args;
	float elapsed, lastRealtime;
	bool running;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		// An odd count silently drops the last argument in this stub; iTween instead logs an error
		// and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void Init(GameObject target) { }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shakeposition", args); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, "shakerotation", args); }

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) {
			tween.enabled = false;
			Destroy(tween);
		}
	}

	// The table is copied with its keys in lower case, since callers reuse and change theirs.
	static void Launch(GameObject target, string type, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.args = new Hashtable();
		foreach (DictionaryEntry e in args) tween.args[e.Key.ToString().ToLowerInvariant()] = e.Value;
		tween.lastRealtime = Time.realtimeSinceStartup;
	}

	float Number(string key, float fallback) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback; }

	bool Local { get { return args.ContainsKey("islocal") && (bool)args["islocal"]; } }

	Vector3 Value
	{
		get {
			switch (type) {
				case "scale": return transform.localScale;
				case "move": case "shakeposition": return Local ? transform.localPosition : transform.position;
				default: return Local ? transform.localEulerAngles : transform.eulerAngles;
			}
		}
		set {
			switch (type) {
				case "scale": transform.localScale = value; break;
				case "move": case "shakeposition": if (Local) transform.localPosition = value; else transform.position = value; break;
				default: if (Local) transform.localEulerAngles = value; else transform.eulerAngles = value; break;
			}
		}
	}

	void Begin()
	{
		running = true;
		foreach (iTween other in gameObject.GetComponents<iTween>())
			if (other != this && other.running && other.type == type) Destroy(other);
		from = Value;
		if (type.StartsWith("shake")) {
			to = new Vector3(Number("x", 0), Number("y", 0), Number("z", 0));
			return;
		}
		// A move's "position" argument is not read here, so only x, y and z set its target, unlike
		// iTween, which also takes "position" as a Vector3 or a Transform.
		Vector3 target = args["scale"] is Vector3 s ? s : args["rotation"] is Vector3 r ? r : from;
		to = new Vector3(Number("x", target.x), Number("y", target.y), Number("z", target.z));
		if (type == "rotate") {
			// The shorter way round on each axis.
			to = new Vector3(from.x + Mathf.DeltaAngle(from.x, to.x), from.y + Mathf.DeltaAngle(from.y, to.y), from.z + Mathf.DeltaAngle(from.z, to.z));
		}
	}

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		elapsed += args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"] ? now - lastRealtime : Time.deltaTime;
		lastRealtime = now;
		float delay = Number("delay", 0), time = Number("time", 1);
		if (elapsed < delay) return;
		if (!running) Begin();
		float t = time <= 0 ? 1 : Mathf.Clamp01((elapsed - delay) / time);
		if (type.StartsWith("shake")) {
			float fade = 1 - t;
			Value = t >= 1 ? from : from + new Vector3(UnityEngine.Random.Range(-to.x, to.x), UnityEngine.Random.Range(-to.y, to.y), UnityEngine.Random.Range(-to.z, to.z)) * fade;
		}
		else Value = Vector3.Lerp(from, to, Ease(t));
		if (t < 1) return;
		Destroy(this);
		if (args.ContainsKey("oncomplete")) {
			GameObject target = args["oncompletetarget"] as GameObject ?? gameObject;
			target.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
	}

	float Ease(float t)
	{
		const float back = 1.70158f;
		// A missing easetype, or one given as a name string, eases as easeOutCirc in this stub;
		// iTween accepts the name string too and defaults to easeOutExpo.
		switch (args["easetype"] is EaseType e ? e : EaseType.easeOutCirc) {
			case EaseType.easeInOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
			case EaseType.easeInCubic: return t * t * t;
			case EaseType.easeInQuint: return t * t * t * t * t;
			case EaseType.easeInCirc: return 1 - Mathf.Sqrt(1 - t * t);
			case EaseType.easeInBack: return t * t * ((back + 1) * t - back);
			case EaseType.easeOutBack: t -= 1; return t * t * ((back + 1) * t + back) + 1;
			default: return Mathf.Sqrt(1 - (t - 1) * (t - 1));
		}
	}
}
