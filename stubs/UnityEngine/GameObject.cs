// Stand-in for the engine: a scene object with its components; every object is a root one.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal static readonly List<GameObject> All = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			All.Add(this);
		}

		public int layer { get; set; }

		public string tag { get; set; } = "Untagged";

		public bool activeSelf { get; private set; } = true;

		public Transform transform { get; private set; }

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		/// <summary>
		/// Creates the component, whatever its constructor's access, and calls its Awake.
		/// </summary>
		public T AddComponent<T>() where T : Component
		{
			T component = (T)Activator.CreateInstance(typeof(T), true);
			component.gameObject = this;
			components.Add(component);
			EngineLoop.Send(component, "Awake");
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
				if (component is T)
					return (T)component;
			return null;
		}

		/// <summary>
		/// A leading '/' asks for a root object; in the stand-in every object is one.
		/// </summary>
		public static GameObject Find(string name)
		{
			name = name.TrimStart('/');
			foreach (GameObject gameObject in All)
				if (gameObject.name == name)
					return gameObject;
			return null;
		}

		internal override void OnDestroyed()
		{
			foreach (Component component in components.ToArray())
				DestroyImmediate(component);
			All.Remove(this);
		}
	}
}
