// Stand-in for the Unity engine (not Unity's code): camera, animator, audio and renderers. Nothing is
// drawn or heard; the state is kept for the scripts and for showing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		/// <summary>The first active enabled camera.</summary>
		public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled); } }

		/// <summary>An orthographic camera's ray from a screen point, along +z.</summary>
		public Ray ScreenPointToRay(Vector3 p)
		{
			float unit = orthographicSize / (Screen.height / 2f);
			Vector3 local = new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, 0);
			return new Ray(transform.position + transform.rotation * local, transform.rotation * Vector3.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float unit = orthographicSize / (Screen.height / 2f);
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3(local.x / unit + Screen.width / 2f, local.y / unit + Screen.height / 2f, local.z);
		}
	}

	public struct AnimatorStateInfo
	{
		public int nameHash;
	}

	/// <summary>
	/// Which state a trigger leads to is the controller asset's data: Transitions, filled by the
	/// scene where a script reads the state. Triggers keeps every trigger set, for showing.
	/// </summary>
	public class Animator : Behaviour
	{
		public float speed = 1f;
		public Dictionary<string, string> Transitions = new Dictionary<string, string>();
		public List<string> Triggers = new List<string>();
		public string State = "";
		[NonSerialized] Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetTrigger(string name)
		{
			Triggers.Add(name);
			if (Transitions.ContainsKey(name)) State = Transitions[name];
		}
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.ContainsKey(name) && bools[name]; }
		public void Play(string stateName) { State = stateName; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { nameHash = StringToHash("Base Layer." + State) }; }

		public static int StringToHash(string name)
		{
			unchecked {
				int hash = (int)2166136261;
				foreach (char c in name) hash = (hash ^ c) * 16777619;
				return hash;
			}
		}
	}

	public class AudioClip : Object
	{
		public float length { get; internal set; }

		/// <summary>The length comes from the WAV header: data bytes over bytes a second.</summary>
		internal static AudioClip FromWav(string name, byte[] wav)
		{
			int byteRate = BitConverter.ToInt32(wav, 28), data = 0;
			for (int at = 12; at + 8 <= wav.Length; at += 8 + BitConverter.ToInt32(wav, at + 4))
				if (wav[at] == 'd' && wav[at + 1] == 'a' && wav[at + 2] == 't' && wav[at + 3] == 'a') { data = BitConverter.ToInt32(wav, at + 4); break; }
			return new AudioClip { name = name, length = byteRate > 0 ? (float)data / byteRate : 0 };
		}
	}

	/// <summary>Plays nothing: isPlaying holds from Play until the clip's length has run.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		[NonSerialized] float start = float.MaxValue;

		public bool isPlaying
		{
			get {
				float now = Time.realtimeSinceStartup;
				return clip != null && now >= start && (loop || now < start + clip.length);
			}
		}
		public void Play() { start = Time.realtimeSinceStartup; }
		public void PlayDelayed(float delay) { start = Time.realtimeSinceStartup + Math.Max(0, delay); }
		public void PlayOneShot(AudioClip oneShot) { Debug.Log("PlayOneShot " + (oneShot ? oneShot.name : "null")); }
		public void Stop() { start = float.MaxValue; }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class Texture2D : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { name = texture.name }; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class ParticleSystem : Component { }
}
