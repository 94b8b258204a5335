// Stand-in for the Unity engine (not on NuGet): its object model. Object, GameObject, Component,
// Behaviour, MonoBehaviour and Transform, with only the members the game's scripts call. The
// lifecycle, scenes and frames that drive them are in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		private string objectName = "";

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public static Object Instantiate(Object original)
		{
			// The cast means only a GameObject can be cloned here; Unity also clones a Component
			// or another Object, while this stub throws InvalidCastException.
			return Host.Clone((GameObject)original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// The rotation argument is ignored in this stub; Unity applies it to the clone's
			// transform.
			GameObject copy = Host.Clone((GameObject)original);
			copy.transform.position = position;
			return copy;
		}

		public static void Destroy(Object obj)
		{
			Host.DestroyLater(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			Host.DestroyLater(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			Host.DestroyNow(obj);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			T[] found = FindObjectsOfType<T>();
			return found.Length > 0 ? found[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Host.SceneObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				// Only components are scanned, so FindObjectsOfType<GameObject> gives an empty
				// array here, while Unity returns the active GameObjects.
				foreach (Component c in go.components)
				{
					if (c is T)
						found.Add((T)(Object)c);
				}
			}
			return found.ToArray();
		}

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object obj)
		{
			return obj != null;
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		// asleep until the scene builder (or Instantiate) that made it returns; templates never wake
		internal bool sleeping;
		internal bool template;
		private Transform ownTransform;

		public string tag = "Untagged";

		public bool activeSelf { get; private set; }

		public bool activeInHierarchy
		{
			get { return !destroyed && !template && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		// Unity 4's obsolete flag: reads the state in the hierarchy, writes SetActive.
		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public Transform transform
		{
			get { return ownTransform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			ownTransform = new Transform();
			Attach(ownTransform);
			Host.Register(this);
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			activeSelf = value;
			Host.Refresh(this);
		}

		public T AddComponent<T>() where T : Component
		{
			T component = (T)Activator.CreateInstance(typeof(T), true);
			Host.ApplySerializedDefaults(component, 0);
			Attach(component);
			if (component is MonoBehaviour)
				Host.RefreshBehaviour((MonoBehaviour)(Component)component);
			return component;
		}

		internal void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour)
				Host.RegisterBehaviour((MonoBehaviour)component);
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
			{
				if (c is T && !c.destroyed)
					return (T)c;
			}
			return null;
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Host.SceneObjects())
			{
				if (go.name == name && go.activeInHierarchy)
					return go;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Host.SceneObjects())
			{
				if (go.tag == tag && go.activeInHierarchy)
					found.Add(go);
			}
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public ParticleSystem particleSystem
		{
			get { return GetComponent<ParticleSystem>(); }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				isEnabled = value;
				if (this is MonoBehaviour)
					Host.RefreshBehaviour((MonoBehaviour)this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		// OnEnable has run and OnDisable has not
		internal bool isOn;

		public void StartCoroutine(IEnumerator routine)
		{
			Host.StartRoutine(this, routine);
		}

		public void Invoke(string methodName, float time)
		{
			Host.InvokeLater(this, methodName, time);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Transform : Component
	{
		private Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		private Vector3 ownPosition = Vector3.zero;
		private Vector3 ownScale = new Vector3(1f, 1f, 1f);
		// turn about z, in the units RotateAround is given
		internal float angle;

		/// <summary>
		/// A plain field that nothing updates in this stub; in Unity forward is a property that
		/// follows the transform's rotation.
		/// </summary>
		public Vector3 forward = Vector3.forward;

		public Vector3 localPosition
		{
			get { return ownPosition; }
			set { ownPosition = value; }
		}

		public Vector3 localScale
		{
			get { return ownScale; }
			set { ownScale = value; }
		}

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? ownScale : Vector3.Scale(parentTransform.lossyScale, ownScale); }
		}

		public Vector3 position
		{
			// Parent rotation plays no part here; Unity's world position also rotates the local
			// offset by the parent's rotation.
			get { return parentTransform == null ? ownPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, ownPosition); }
			set { ownPosition = parentTransform == null ? value : Divide(value - parentTransform.position, parentTransform.lossyScale); }
		}

		// Setting the parent keeps the world position and scale.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPosition = position;
				Vector3 worldScale = lossyScale;
				SetParent(value);
				ownScale = parentTransform == null ? worldScale : Divide(worldScale, parentTransform.lossyScale);
				position = worldPosition;
				Host.Refresh(gameObject);
			}
		}

		internal void SetParent(Transform newParent)
		{
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null)
				newParent.children.Add(this);
		}

		public Transform FindChild(string name)
		{
			foreach (Transform child in children)
			{
				if (child.name == name)
					return child;
			}
			return null;
		}

		public void RotateAround(Vector3 axis, float angle)
		{
			// Only the axis's z part is summed into angle; position and forward stay as they are,
			// unlike Unity, which turns the transform around the axis.
			this.angle += axis.z * angle;
		}

		private static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? a.x : a.x / b.x, b.y == 0 ? a.y : a.y / b.y, b.z == 0 ? a.z : a.z / b.z);
		}
	}
}
