// Stand-in for the Unity engine (UnityEngine): scene objects and components, with only the members
// that the game's scripts, the other stand-ins and the example call. Not Unity's code.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// At once, unlike Unity's end of frame: a GameObject leaves the scene and its parent with its
		// children, a component leaves its object.
		public static void Destroy(Object obj)
		{
			Component component = obj as Component;
			if (component != null)
			{
				component.destroyed = true;
				component.gameObject.components.Remove(component);
				return;
			}
			GameObject gameObject = (GameObject)obj;
			gameObject.transform.parent = null;
			gameObject.Remove();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy
		{
			get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
			{
				T found = component as T;
				if (found != null)
					return found;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		// As an NGUI button does: the method is called on each of the object's behaviours that has it.
		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach (Component component in components.ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour != null && behaviour.Call(methodName))
					received = true;
			}
			if (!received)
				System.Console.WriteLine("SendMessage " + methodName + " has no receiver!");
		}

		internal void Remove()
		{
			destroyed = true;
			scene.Remove(this);
			foreach (Transform child in transform.children)
				child.gameObject.Remove();
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		internal List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken;
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}

		// Calls the behaviour's own method of that name, public or not, as Unity does; false when it has none.
		internal bool Call(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
			if (method == null)
				return false;
			method.Invoke(this, null);
			return true;
		}
	}

	public class Camera : Component
	{
		// The first camera active in the scene.
		public static Camera main
		{
			get
			{
				foreach (GameObject gameObject in GameObject.scene)
				{
					Camera camera = gameObject.GetComponent<Camera>();
					if (camera != null && gameObject.activeInHierarchy)
						return camera;
				}
				return null;
			}
		}
	}

	public class BoxCollider : Component
	{
		public bool enabled = true;
	}
}
