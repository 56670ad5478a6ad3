// Stand-in for the Unity engine's built-in components and yield instructions: plain 2D physics
// bodies and colliders, Animator, audio, sprites, line renderer, camera. They keep what is set;
// the engine loop (Engine.cs) moves the bodies and resumes the coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Behaviour { }

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;
		public float mass = 1f;
		bool kinematic;

		/// <summary>A kinematic body is frozen: it keeps its place and loses its speed.</summary>
		public bool isKinematic
		{
			get => kinematic;
			set { kinematic = value; if (value) velocity = Vector2.zero; }
		}

		public void AddForce(Vector2 force)
		{
			if (!kinematic) velocity = velocity + force * (Engine.step / mass);
		}
	}

	public class SpringJoint2D : Component
	{
		public Rigidbody2D connectedBody;
		public float distance;
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public ContactPoint2D[] contacts;
	}

	public class Animator : Component
	{
		readonly Dictionary<int, object> values = new Dictionary<int, object>();
		static readonly Dictionary<string, int> hashes = new Dictionary<string, int>();

		public static int StringToHash(string name)
		{
			if (!hashes.TryGetValue(name, out int h)) hashes[name] = h = hashes.Count + 1;
			return h;
		}

		public void SetInteger(int id, int value) => values[id] = value;
		public void SetBool(int id, bool value) => values[id] = value;
		public void SetTrigger(int id) => values[id] = true;
	}

	/// <summary>A placeholder clip: a name and a length in seconds, no sound.</summary>
	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		float playedAt = float.NegativeInfinity;

		public void Play()
		{
			playedAt = Time.realtimeSinceStartup;
			Engine.Show("sound " + (clip ? clip.name : "(none)") + " on " + name + " at volume " + volume);
		}

		public bool isPlaying => clip && (loop ? playedAt > float.NegativeInfinity : Time.realtimeSinceStartup - playedAt < clip.length);
	}

	/// <summary>A blank placeholder sprite: a name only.</summary>
	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class Renderer : Behaviour
	{
		public int sortingOrder;
		public Material material = new Material();
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class LineRenderer : Renderer
	{
		readonly List<Vector3> points = new List<Vector3>();

		public void SetVertexCount(int count)
		{
			while (points.Count < count) points.Add(new Vector3());
			if (points.Count > count) points.RemoveRange(count, points.Count - count);
		}

		public void SetPosition(int index, Vector3 position) => points[index] = position;
		public int positionCount => points.Count;
		public Vector3 GetPosition(int index) => points[index];
	}

	/// <summary>An orthographic camera over a 960x640 screen, 64 pixels to the world unit.</summary>
	public class Camera : Behaviour
	{
		public float pixelsPerUnit = 64f, pixelWidth = 960f, pixelHeight = 640f;

		public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(
			(p.x - transform.position.x) * pixelsPerUnit + pixelWidth / 2, (p.y - transform.position.y) * pixelsPerUnit + pixelHeight / 2, p.z);

		public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(
			(p.x - pixelWidth / 2) / pixelsPerUnit + transform.position.x, (p.y - pixelHeight / 2) / pixelsPerUnit + transform.position.y, p.z);
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal bool done;
		internal object wait;
		internal float until;
		internal long frame;
		internal readonly List<Coroutine> waiters = new List<Coroutine>();
	}
}
