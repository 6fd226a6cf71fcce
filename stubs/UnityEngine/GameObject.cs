// Stand-in for the Unity engine's GameObject, Component and component lookup, activation and attributes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool active = true;
		// A prefab asset (or a clone being built): never active in the scene, runs no messages.
		[NonSerialized] internal bool template;

		public GameObject(string name) : this(name, false, false) { }

		internal GameObject(string name, bool rect, bool template)
		{
			this.name = name;
			this.template = template;
			var t = rect ? new RectTransform() : new Transform();
			t.gameObject = this;
			components.Add(t);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !template && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Refresh();
		}

		// Sends Awake/OnEnable or OnDisable to each behaviour of the subtree whose effective state changed.
		internal void Refresh()
		{
			bool on = activeInHierarchy;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) ((MonoBehaviour)c).SetLive(on);
			foreach (Transform t in transform.children.ToArray())
				t.gameObject.Refresh();
		}

		internal void SetTemplate(bool value)
		{
			template = value;
			foreach (Transform t in transform.children) t.gameObject.SetTemplate(value);
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		internal Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public T[] GetComponentsInChildren<T>() { return transform.GetComponentsInChildren<T>(); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			if (type == typeof(RectTransform)) return transform.ToRect();
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour) ((MonoBehaviour)c).SetLive(activeInHierarchy);
			return c;
		}
	}

	public class Component : Object
	{
		[field: NonSerialized] public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		// Self first, then descendants depth-first; inactive objects are skipped.
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>()
		{
			var list = new List<T>();
			Collect(transform, list);
			return list.ToArray();
		}

		static void Collect<T>(Transform t, List<T> list)
		{
			if (!t.gameObject.activeInHierarchy) return;
			list.AddRange(t.gameObject.components.OfType<T>());
			foreach (Transform c in t.children) Collect(c, list);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}
	}

	/// <summary>
	/// This Behaviour has no enabled property, unlike Unity's, so a component cannot be switched
	/// off on its own.
	/// </summary>
	public class Behaviour : Component { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}

	public class PropertyAttribute : Attribute { }

	public sealed class RangeAttribute : PropertyAttribute
	{
		/// <summary>
		/// min and max are dropped, whereas Unity keeps them in public min and max fields.
		/// </summary>
		public RangeAttribute(float min, float max) { }
	}
}
