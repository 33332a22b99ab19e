// Stand-in for Unity's object model (UnityEngine): objects, game objects, components, scripts and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		internal virtual bool IsDestroyed { get { return false; } }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.IsDestroyed, bNull = ReferenceEquals(b, null) || b.IsDestroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		internal Object Copy() { return (Object)MemberwiseClone(); }

		// Clones the whole game object with its children and scripts; Awake and OnEnable run at once.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// The cast takes only a GameObject, so passing a component throws InvalidCastException
			// in this stub, whereas Unity's Instantiate also clones from a component and returns
			// the matching component of the copy.
			GameObject source = (GameObject)(Object)original;
			List<Component> made = new List<Component>();
			GameObject clone = Engine.Clone(source, made);
			clone.name = source.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (Component c in made)
				Engine.Added(c);
			return (T)(Object)clone;
		}

		// Destroys the game object at the end of the frame, or t seconds of game time later.
		public static void Destroy(Object obj, float t = 0)
		{
			// The cast takes only a GameObject, so destroying a component throws
			// InvalidCastException here, unlike Unity, where Destroy on a component removes just
			// that component and leaves its game object.
			Engine.destroys.Add(new KeyValuePair<GameObject, float>((GameObject)obj, Time.time + t));
		}

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.Live().SelectMany(g => g.components).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool destroyed;
		internal bool inScene = true;
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.scene.Add(this);
		}

		internal override bool IsDestroyed { get { return destroyed; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (ReferenceEquals(transform.parent, null) || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Engine.Added(c);
			return c;
		}

		public bool CompareTag(string t) { return tag == t; }

		public void SendMessage(string methodName) { Engine.Send(this, methodName, false, null); }
		public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, true, value); }

		// Live, active objects of the scene only: a prefab is not in the scene.
		public static GameObject Find(string name) { return Engine.Live().FirstOrDefault(g => g.name == name); }
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.Live().FirstOrDefault(g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Live().Where(g => g.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal override bool IsDestroyed { get { return gameObject.destroyed; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public bool CompareTag(string t) { return gameObject.tag == t; }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { Engine.timers.Add(new Engine.Timer(this, methodName, null, Time.time + time)); }
		public void CancelInvoke(string methodName) { Engine.timers.RemoveAll(t => t.owner == this && t.method == methodName); }

		// Runs the routine up to its first yield; WaitForSeconds resumes it in game time.
		public void StartCoroutine(IEnumerator routine) { Engine.Resume(this, routine); }
		public void StopCoroutine(IEnumerator routine) { Engine.timers.RemoveAll(t => t.routine == routine); }
	}

	public class Transform : Component
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent { get { return parentT; } }
		public Transform root { get { return ReferenceEquals(parentT, null) ? this : parentT.root; } }

		// Keeps the world position, as Unity's SetParent does.
		public void SetParent(Transform p)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (!ReferenceEquals(parentT, null))
				parentT.children.Remove(this);
			parentT = p;
			if (!ReferenceEquals(p, null))
				p.children.Add(this);
			position = pos;
			rotation = rot;
		}

		public Vector3 position
		{
			// World position here ignores the parents' localScale, unlike Unity, where a parent's
			// scale also stretches the child's localPosition in both the getter and the setter.
			get { return ReferenceEquals(parentT, null) ? localPosition : parentT.position + parentT.rotation * localPosition; }
			set { localPosition = ReferenceEquals(parentT, null) ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position); }
		}

		public Quaternion rotation
		{
			get { return ReferenceEquals(parentT, null) ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = ReferenceEquals(parentT, null) ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		// Moves along the transform's own axes.
		public void Translate(Vector3 translation) { position += rotation * translation; }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero)
				rotation = Quaternion.LookRotation(d);
		}
	}
}
