// Stand-in for the Unity engine (not Unity's code): 2D bodies, colliders by their axis-aligned
// bounds, trigger and collision messages, raycasts. No collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Step moves bodies by their velocity. Then each pair of enabled colliders with overlapping
	/// bounds, at least one attached body and not both on the same body, gets an enter message on
	/// its first frame; trigger pairs also get an exit message when they part.
	/// </summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;

		public void AddForce(Vector2 force) { velocity += force * Time.deltaTime; }
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;

		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

		/// <summary>The world-space box that holds the collider.</summary>
		public Bounds bounds { get { Corners(out Vector2 min, out Vector2 max); return new Bounds { min = min, max = max }; } }

		internal abstract void Corners(out Vector2 min, out Vector2 max);

		internal bool Contains(Vector2 p)
		{
			Bounds b = bounds;
			return p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y;
		}

		internal bool Overlaps(Collider2D other)
		{
			Bounds a = bounds, b = other.bounds;
			return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y;
		}
	}

	public struct Bounds
	{
		public Vector3 min, max;
		public Vector3 center { get { return (min + max) / 2; } }
		public override string ToString() { return "Center: " + center + ", Extents: " + (max - min) / 2; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal override void Corners(out Vector2 min, out Vector2 max)
		{
			Vector3 s = transform.lossyScale;
			Vector2 c = transform.TransformPoint(Vector3.zero);
			Vector2 half = new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)) / 2;
			min = c - half;
			max = c + half;
		}
	}

	public class EdgeCollider2D : Collider2D
	{
		Vector2[] _points = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };

		/// <summary>A copy each time, as in Unity.</summary>
		public Vector2[] points { get { return (Vector2[])_points.Clone(); } set { _points = (Vector2[])value.Clone(); } }

		internal override void Corners(out Vector2 min, out Vector2 max)
		{
			Vector2[] world = points.Select(p => (Vector2)transform.TransformPoint(p)).ToArray();
			min = new Vector2(world.Min(p => p.x), world.Min(p => p.y));
			max = new Vector2(world.Max(p => p.x), world.Max(p => p.y));
		}
	}

	public class Collision2D
	{
		public Collider2D collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
	}

	public class ControllerColliderHit
	{
		public Vector3 normal;
	}

	public static class Physics2D
	{
		internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		internal static List<Collider2D> Overlapping(Vector2 point, int layerMask)
		{
			return Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && (layerMask & 1 << c.gameObject.layer) != 0 && c.Contains(point)).ToList();
		}

		/// <summary>The enabled colliders on masked layers whose bounds hold the origin point.</summary>
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			// direction and distance are ignored: this returns only the colliders that hold the
			// origin, while Unity casts along the direction up to distance.
			return Overlapping(origin, layerMask).Select(c => new RaycastHit2D { collider = c, point = origin }).ToArray();
		}

		/// <summary>Moves bodies by their velocity, then sends enter and exit messages.</summary>
		internal static void Step()
		{
			foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
				body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
			Collider2D[] all = Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToArray();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
					if ((all[i].attachedRigidbody || all[j].attachedRigidbody) && all[i].attachedRigidbody != all[j].attachedRigidbody && all[i].Overlaps(all[j]))
						now.Add((all[i], all[j]));
			foreach (var pair in now.Where(p => !contacts.Contains(p)).ToArray()) {
				if (pair.Item1.isTrigger || pair.Item2.isTrigger) Send(pair, "OnTriggerEnter2D", c => c);
				else Send(pair, "OnCollisionEnter2D", c => new Collision2D { collider = c });
			}
			// Unity also sends OnCollisionExit2D, but here only trigger pairs get an exit message.
			foreach (var pair in contacts.Where(p => !now.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger)).ToArray())
				if (pair.Item1 && pair.Item2) Send(pair, "OnTriggerExit2D", c => c);
			contacts = now;
		}

		static void Send((Collider2D, Collider2D) pair, string message, Func<Collider2D, object> argument)
		{
			pair.Item1.gameObject.SendMessage(message, argument(pair.Item2), SendMessageOptions.DontRequireReceiver);
			if (pair.Item2) pair.Item2.gameObject.SendMessage(message, argument(pair.Item1), SendMessageOptions.DontRequireReceiver);
		}
	}
}
