// Stand-in for the engine's object model (UnityEngine): game objects in a hierarchy, their components,
// and the life cycle calls that the engine makes by name (Awake, OnEnable, OnDisable).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class SerializeField : Attribute
	{
	}

	public sealed class RequireComponent : Attribute
	{
		public Type type;

		public RequireComponent(Type type)
		{
			this.type = type;
		}
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// Deactivates the game object and takes it out of the scene.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject gameObject = (GameObject)obj;
			gameObject.SetActive(false);
			gameObject.transform.parent = null;
			GameObject.s_all.Remove(gameObject);
		}
	}

	public sealed class GameObject : Object
	{
		internal static List<GameObject> s_all = new List<GameObject>();
		internal List<Component> m_components = new List<Component>();
		private bool m_active = true;
		public readonly Transform transform = new Transform();

		public GameObject(string name)
		{
			this.name = name;
			this.transform.gameObject = this;
			GameObject.s_all.Add(this);
		}

		public bool activeSelf
		{
			get { return this.m_active; }
		}

		public bool activeInHierarchy
		{
			get { return this.m_active && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			this.m_active = value;
			this.Refresh();
		}

		/// <summary>
		/// Brings each component below this object up to date with whether it is active in the hierarchy.
		/// </summary>
		private void Refresh()
		{
			foreach (Component component in this.m_components.ToArray())
			{
				component.Refresh();
			}
			foreach (Transform child in this.transform.m_children.ToArray())
			{
				child.gameObject.Refresh();
			}
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)this.m_components.Find(typeof(T).IsInstanceOfType);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)this.AddComponent(typeof(T));
		}

		/// <summary>
		/// Adds the components that the type requires first, when they are missing.
		/// </summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (!this.m_components.Exists(required.type.IsInstanceOfType))
				{
					this.AddComponent(required.type);
				}
			}
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			this.m_components.Add(component);
			component.Refresh();
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return this.gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component
		{
			return this.gameObject.GetComponent<T>();
		}

		internal virtual void Refresh()
		{
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal List<Transform> m_children = new List<Transform>();
		private Transform m_parent;
		public Vector3 localPosition;

		public Transform parent
		{
			get
			{
				return this.m_parent;
			}
			set
			{
				if (this.m_parent != null)
				{
					this.m_parent.m_children.Remove(this);
				}
				this.m_parent = value;
				if (value != null)
				{
					value.m_children.Add(this);
				}
			}
		}

		/// <summary>
		/// The descendant at a path of child names such as "a/b", or null.
		/// </summary>
		public Transform Find(string path)
		{
			Transform found = this;
			foreach (string childName in path.Split('/'))
			{
				found = found == null ? null : found.m_children.Find(child => child.gameObject.name == childName);
			}
			return found;
		}

		public IEnumerator GetEnumerator()
		{
			return this.m_children.GetEnumerator();
		}
	}

	public class Behaviour : Component
	{
		private bool m_enabled = true;
		private bool m_awake;
		internal bool m_live;

		public bool enabled
		{
			get
			{
				return this.m_enabled;
			}
			set
			{
				this.m_enabled = value;
				this.Refresh();
			}
		}

		/// <summary>
		/// Awake once, when first active in the hierarchy; OnEnable and OnDisable as that and enabled change.
		/// </summary>
		internal override void Refresh()
		{
			if (!this.m_awake && this.gameObject.activeInHierarchy)
			{
				this.m_awake = true;
				this.Call("Awake");
			}
			bool live = this.m_enabled && this.gameObject.activeInHierarchy;
			if (live != this.m_live)
			{
				this.m_live = live;
				this.Call(live ? "OnEnable" : "OnDisable");
			}
		}

		internal object Call(string methodName)
		{
			MethodInfo method = this.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method == null ? null : method.Invoke(this, null);
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_started;

		public void Invoke(string methodName, float time)
		{
			Player.s_invokes.Add((this, methodName, Time.realtimeSinceStartup + time));
		}

		public void CancelInvoke(string methodName)
		{
			Player.s_invokes.RemoveAll(invoke => invoke.owner == this && invoke.methodName == methodName);
		}

		/// <summary>
		/// Runs the coroutine up to its first yield at once; the player resumes it from then on.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				Player.s_routines.Add(routine);
			}
		}

		public void StartCoroutine(string methodName)
		{
			this.StartCoroutine((IEnumerator)this.Call(methodName));
		}
	}
}
