// Stand-in for Unity's Object, GameObject, Component, Behaviour, MonoBehaviour and Transform (Unity can't be had here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private string objectName = "";
		internal bool destroyed;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		public static void Destroy (Object obj)
		{
			// Destruction happens at once here, while Unity destroys the object after the current
			// Update loop.
			if (obj is GameObject go) {
				go.DestroyObject ();
			} else if (obj is Component c) {
				// A Transform is removed like any other component here, whereas Unity refuses to
				// destroy a Transform.
				c.gameObject.RemoveComponent (c);
			}
		}

		public static bool operator == (Object a, Object b)
		{
			bool aNull = ReferenceEquals (a, null) || a.destroyed;
			bool bNull = ReferenceEquals (b, null) || b.destroyed;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool (Object obj)
		{
			return obj != null;
		}
	}

	public class GameObject : Object
	{
		private bool active = true;
		internal readonly List<Component> components = new List<Component> ();

		public Transform transform { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform ();
			transform.owner = this;
			components.Add (transform);
			Engine.objects.Add (this);
		}

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (value == active) {
				return;
			}
			bool wasActive = activeInHierarchy;
			active = value;
			if (wasActive && !activeInHierarchy) {
				Engine.Deactivated (this);
			} else if (!wasActive && activeInHierarchy) {
				Engine.Activated (this);
			}
		}

		public T GetComponent<T> () where T : class
		{
			foreach (Component c in components) {
				if (c is T t) {
					return t;
				}
			}
			return null;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.owner = this;
			components.Add (component);
			Engine.Added (component);
			return component;
		}

		public void SendMessage (string methodName, object value = null)
		{
			if (!activeInHierarchy) {
				return;
			}
			bool received = false;
			foreach (Component c in components.ToArray ()) {
				if (c is MonoBehaviour && Engine.Call (c, methodName, value)) {
					received = true;
				}
			}
			if (!received) {
				Engine.Print ("log", "SendMessage " + methodName + " has no receiver!");
			}
		}

		internal void RemoveComponent (Component c)
		{
			if (c.destroyed) {
				return;
			}
			if (activeInHierarchy && c is MonoBehaviour) {
				Engine.Disable (c);
			}
			c.destroyed = true;
			components.Remove (c);
		}

		internal void DestroyObject ()
		{
			if (destroyed) {
				return;
			}
			if (activeInHierarchy) {
				Engine.Deactivated (this);
			}
			foreach (Transform child in transform.children.ToArray ()) {
				child.gameObject.DestroyObject ();
			}
			foreach (Component c in components) {
				c.destroyed = true;
			}
			destroyed = true;
			transform.parent = null;
			Engine.objects.Remove (this);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject {
			get { return owner; }
		}

		public Transform transform {
			get { return owner.transform; }
		}

		public override string name {
			get { return owner.name; }
			set { owner.name = value; }
		}

		public T GetComponent<T> () where T : class
		{
			return owner.GetComponent<T> ();
		}

		public void SendMessage (string methodName, object value = null)
		{
			owner.SendMessage (methodName, value);
		}
	}

	public class Behaviour : Component
	{
		private static long added;
		internal readonly long order = added++;
		internal bool awoken;
		internal bool started;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine (IEnumerator routine)
		{
			Engine.StartCoroutine (this, routine);
		}

		public void StopAllCoroutines ()
		{
			Engine.StopCoroutines (this);
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	public class Transform : Component
	{
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Vector3 position {
			// Adds parent positions only, ignoring parent scale and rotation, which Unity's world
			// position takes into account.
			get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform is not null) {
					parentTransform.children.Remove (this);
				}
				// Setting parent keeps localPosition, so the world position moves, whereas Unity's
				// parent setter keeps the world position.
				parentTransform = value;
				if (value is not null) {
					value.children.Add (this);
				}
			}
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}
	}
}
