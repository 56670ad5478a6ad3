// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// MonoBehaviour): a plain hierarchy with active state, components and the Unity 4 shortcuts.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string ownName;
		internal bool destroyed;
		public virtual string name { get => ownName; set => ownName = value; }

		public static implicit operator bool(Object o) => o is not null && !o.destroyed;

		public static Object Instantiate(Object original) => Engine.Instantiate(original, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Instantiate(original, position);

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			go.transform.root.gameObject.kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true, kept, isPrefab;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.Register(this);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public bool activeSelf => activeSelfFlag;
		public bool activeInHierarchy => activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (value == activeSelfFlag) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			if (was != activeInHierarchy) Engine.ActiveChanged(this, !was);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			Engine.Added(c);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components) if (c is T t) return t;
			return null;
		}

		public bool CompareTag(string t) => tag == t;
		public Collider collider => GetComponent<Collider>();
		public Collider2D collider2D => GetComponent<Collider2D>();
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
		public AudioSource audio => GetComponent<AudioSource>();

		public static GameObject Find(string name) => Engine.Find(name);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.FindWithTag(tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag => gameObject.tag;
		public bool CompareTag(string t) => gameObject.tag == t;
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		public Collider collider => gameObject.collider;
		public Collider2D collider2D => gameObject.collider2D;
		public Rigidbody2D rigidbody2D => gameObject.rigidbody2D;
		public AudioSource audio => gameObject.audio;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);

		public Coroutine StartCoroutine(string methodName) =>
			Engine.StartCoroutine(this, (IEnumerator)Engine.Method(GetType(), methodName, 0).Invoke(this, null), methodName);

		public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, methodName);
		public void StopAllCoroutines() => Engine.StopCoroutines(this, null);
	}

	public sealed class Transform : Component, IEnumerable
	{
		Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		float localZ;

		public Transform parent
		{
			get => parentT;
			set
			{
				Vector3 world = position;
				float rot = eulerZ;
				parentT?.children.Remove(this);
				parentT = value;
				value?.children.Add(this);
				position = world;
				localZ = rot - (value == null ? 0 : value.eulerZ);
			}
		}

		public Transform root => parentT == null ? this : parentT.root;
		float eulerZ => localZ + (parentT == null ? 0 : parentT.eulerZ);
		Vector3 lossyScale => parentT == null ? localScale
			: new Vector3(localScale.x * parentT.lossyScale.x, localScale.y * parentT.lossyScale.y, localScale.z * parentT.lossyScale.z);

		/// <summary>
		/// Rotation happens only about z, in the xy plane; Unity's transforms rotate in full 3D.
		/// </summary>
		static Vector3 Rotated(Vector3 v, float degrees)
		{
			float c = Mathf.Cos(degrees * Mathf.Deg2Rad), s = Mathf.Sin(degrees * Mathf.Deg2Rad);
			return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
		}

		public Vector3 position
		{
			get
			{
				if (parentT == null) return localPosition;
				Vector3 s = parentT.lossyScale;
				return parentT.position + Rotated(new Vector3(localPosition.x * s.x, localPosition.y * s.y, localPosition.z), parentT.eulerZ);
			}
			set
			{
				if (parentT == null) { localPosition = value; return; }
				Vector3 s = parentT.lossyScale;
				Vector3 v = Rotated(value - parentT.position, -parentT.eulerZ);
				localPosition = new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, v.z);
			}
		}

		static float Wrap(float z) => ((z % 360f) + 360f) % 360f;
		/// <summary>
		/// Only z is kept, so a set drops x and y and a get returns them as 0, whereas Unity keeps
		/// all three angles.
		/// </summary>
		public Vector3 localEulerAngles { get => new Vector3(0, 0, Wrap(localZ)); set => localZ = value.z; }
		public Vector3 eulerAngles { get => new Vector3(0, 0, Wrap(eulerZ)); set => localZ = value.z - (parentT == null ? 0 : parentT.eulerZ); }

		/// <summary>
		/// Only axis.z times angle is added, so this turns about z alone, while Unity rotates about
		/// any axis given.
		/// </summary>
		public void Rotate(Vector3 axis, float angle) => localZ += axis.z * angle;
		public void Translate(Vector3 translation) => Translate(translation, Space.Self);
		public void Translate(Vector3 translation, Space relativeTo) =>
			position = position + (relativeTo == Space.World ? translation : Rotated(translation, eulerZ));

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => new List<Transform>(children).GetEnumerator();

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
	}
}
