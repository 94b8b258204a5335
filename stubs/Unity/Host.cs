// Stand-in for the Unity engine (not on NuGet): the player loop. It wakes objects, sends the
// lifecycle messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable), runs coroutines,
// Invoke and Destroy, builds scenes and copies prefabs. Scenes are not files: the host registers
// a builder for each scene name and a template for each prefab. Its public members are the host's
// handles, which no script calls: RegisterScene, RegisterPrefab, Step and the next frame's input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		private class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float resumeAt;
			public int frame;
		}

		private class Timed
		{
			public Object target;
			public string method;
			public float at;
		}

		private static List<GameObject> objects = new List<GameObject>();
		private static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		private static List<Routine> routines = new List<Routine>();
		private static List<Timed> invokes = new List<Timed>();
		private static List<Timed> destroys = new List<Timed>();
		private static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		private static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		// objects made while a builder runs; they wake when it returns
		private static List<GameObject> building;
		private static int frame;

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		// The template lives outside the scene: no messages, not found by Find.
		public static void RegisterPrefab(string name, Func<GameObject> build)
		{
			GameObject root = null;
			foreach (GameObject go in Build(delegate { root = build(); }))
			{
				go.template = true;
				objects.Remove(go);
			}
			root.name = name;
			prefabs[name] = root;
		}

		// Runs one frame: Start for new scripts, Update, coroutines and Invoke, LateUpdate, then the
		// destroys that are due. The input set for this frame holds only for it.
		public static void Step(float deltaTime)
		{
			frame++;
			Time.time += deltaTime;
			Time.deltaTime = deltaTime;
			Input.BeginFrame();
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.isOn && !mb.started)
				{
					mb.started = true;
					Send(mb, "Start");
				}
			}
			List<MonoBehaviour> running = behaviours.FindAll(delegate(MonoBehaviour mb) { return mb.isOn && mb.started; });
			foreach (MonoBehaviour mb in running)
			{
				if (mb.isOn)
					Send(mb, "Update");
			}
			foreach (Routine routine in routines.ToArray())
			{
				if (routines.Contains(routine) && routine.frame < frame && Time.time >= routine.resumeAt)
					Advance(routine);
			}
			foreach (Timed call in invokes.ToArray())
			{
				if (call.at <= Time.time && invokes.Remove(call))
					Send((MonoBehaviour)call.target, call.method);
			}
			foreach (MonoBehaviour mb in running)
			{
				if (mb.isOn)
					Send(mb, "LateUpdate");
			}
			foreach (Timed due in destroys.ToArray())
			{
				if (due.at <= Time.time && destroys.Remove(due))
					DestroyNow(due.target);
			}
			Input.EndFrame();
		}

		public static void SetTouches(params Touch[] touches)
		{
			Input.nextTouches = touches;
		}

		public static void SetAcceleration(Vector3 acceleration)
		{
			Input.acceleration = acceleration;
		}

		public static void PressKey(KeyCode key)
		{
			Input.nextKeys.Add(key);
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			if (building != null)
			{
				go.sleeping = true;
				building.Add(go);
			}
		}

		internal static void RegisterBehaviour(MonoBehaviour mb)
		{
			behaviours.Add(mb);
		}

		internal static List<GameObject> SceneObjects()
		{
			return objects.FindAll(delegate(GameObject go) { return !go.destroyed; });
		}

		internal static void LoadScene(string name, bool additive)
		{
			if (!additive)
			{
				foreach (GameObject go in SceneObjects())
				{
					if (go.transform.parent == null)
						DestroyNow(go);
				}
			}
			// An unregistered scene name throws KeyNotFoundException here, while Unity logs an
			// error and loads nothing. A non-additive load has already destroyed the old root
			// objects before the lookup, so the old scene is gone even when the name is unknown.
			Wake(Build(scenes[name]));
		}

		internal static GameObject Prefab(string name)
		{
			// A name with no registered template still gives an object here, while Unity's
			// Resources.Load gives null for a path it cannot find.
			if (!prefabs.ContainsKey(name))
			{
				// missing art: a blank template of that name
				RegisterPrefab(name, delegate { return new GameObject(name); });
			}
			return prefabs[name];
		}

		private static List<GameObject> Build(Action build)
		{
			List<GameObject> outer = building;
			List<GameObject> made = new List<GameObject>();
			building = made;
			try
			{
				build();
			}
			finally
			{
				building = outer;
			}
			return made;
		}

		// Awake and OnEnable, object by object in creation order.
		private static void Wake(List<GameObject> made)
		{
			if (building != null)
			{
				building.AddRange(made);
				return;
			}
			foreach (GameObject go in made)
			{
				go.sleeping = false;
				foreach (Component c in go.components.ToArray())
				{
					if (c is MonoBehaviour)
						RefreshBehaviour((MonoBehaviour)c);
				}
			}
		}

		// Sends OnEnable or OnDisable to the scripts under go whose state changed.
		internal static void Refresh(GameObject go)
		{
			if (go.sleeping || go.template)
				return;
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour)
					RefreshBehaviour((MonoBehaviour)c);
			}
			foreach (Transform child in go.transform.children.ToArray())
				Refresh(child.gameObject);
		}

		internal static void RefreshBehaviour(MonoBehaviour mb)
		{
			GameObject go = mb.gameObject;
			if (go.sleeping || go.template)
				return;
			bool live = !mb.destroyed && go.activeInHierarchy;
			if (live && !mb.awoken)
			{
				mb.awoken = true;
				Send(mb, "Awake");
				live = !mb.destroyed && go.activeInHierarchy;
			}
			bool want = live && mb.enabled;
			if (want && !mb.isOn)
			{
				mb.isOn = true;
				Send(mb, "OnEnable");
			}
			else if (!want && mb.isOn)
			{
				mb.isOn = false;
				Send(mb, "OnDisable");
			}
			if (!live)
				routines.RemoveAll(delegate(Routine r) { return r.owner == (object)mb; });
		}

		private static void Send(MonoBehaviour mb, string message)
		{
			string key = mb.GetType().FullName + "." + message;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (Type t = mb.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[key] = method;
			}
			if (method == null)
				return;
			try
			{
				method.Invoke(mb, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log("Exception in " + mb.GetType().Name + "." + message + ": " + e.InnerException);
			}
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return;
			}
			Routine routine = new Routine();
			routine.owner = owner;
			routine.body = body;
			routines.Add(routine);
			Advance(routine);
		}

		// Runs a coroutine to its next yield; WaitForSeconds resumes it in game time, anything else
		// on the next frame.
		private static void Advance(Routine routine)
		{
			bool more;
			try
			{
				more = routine.body.MoveNext();
			}
			catch (Exception e)
			{
				Debug.Log("Exception in coroutine of " + routine.owner.GetType().Name + ": " + e);
				more = false;
			}
			if (!more)
			{
				routines.Remove(routine);
				return;
			}
			// Only WaitForSeconds delays the resume. A yielded Coroutine, WaitForEndOfFrame or any
			// other yield instruction resumes on the next frame. Unity makes a yielded Coroutine
			// wait until that coroutine has finished.
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.resumeAt = Time.time + (wait != null ? wait.seconds : 0f);
			routine.frame = frame;
		}

		internal static void InvokeLater(MonoBehaviour owner, string method, float delay)
		{
			Timed call = new Timed();
			call.target = owner;
			call.method = method;
			call.at = Time.time + delay;
			invokes.Add(call);
		}

		internal static void DestroyLater(Object target, float delay)
		{
			Timed due = new Timed();
			due.target = target;
			due.at = Time.time + delay;
			destroys.Add(due);
		}

		internal static void DestroyNow(Object target)
		{
			if ((object)target == null || target.destroyed)
				return;
			if (target is GameObject)
			{
				GameObject go = (GameObject)target;
				MarkDestroyed(go);
				Refresh(go);
				go.transform.SetParent(null);
				objects.RemoveAll(delegate(GameObject o) { return o.destroyed; });
			}
			else if (target is Component)
			{
				Component c = (Component)target;
				c.destroyed = true;
				if (c is MonoBehaviour)
					RefreshBehaviour((MonoBehaviour)c);
				c.gameObject.components.Remove(c);
			}
			behaviours.RemoveAll(delegate(MonoBehaviour mb) { return mb.destroyed; });
			invokes.RemoveAll(delegate(Timed t) { return t.target.destroyed; });
		}

		private static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
			foreach (Transform child in go.transform.children)
				MarkDestroyed(child.gameObject);
		}

		// Instantiate: the hierarchy and its components copied, arrays, lists and [Serializable]
		// objects deep, references into the copied hierarchy pointing at the copies; the copy wakes
		// like a scene object.
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = null;
			List<GameObject> made = Build(delegate {
				copy = CopyTree(original, null, map);
				foreach (KeyValuePair<object, object> pair in map)
				{
					if (pair.Key is Component && !(pair.Key is Transform))
						CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
				}
			});
			copy.name = original.name + "(Clone)";
			Wake(made);
			return copy;
		}

		private static GameObject CopyTree(GameObject original, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			if (!original.activeSelf)
				copy.SetActive(false);
			copy.transform.SetParent(parent);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.forward = original.transform.forward;
			copy.transform.angle = original.transform.angle;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.components)
			{
				if (c is Transform)
					continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(cc);
				if (c is Behaviour)
					((Behaviour)cc).enabled = ((Behaviour)c).enabled;
				map[c] = cc;
			}
			foreach (Transform child in original.transform.children)
				CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		private static bool IsEngineType(Type t)
		{
			return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object) || t == typeof(object);
		}

		private static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
		{
			for (Type t = type; !IsEngineType(t); t = t.BaseType)
			{
				// Every instance field is copied, private and non-serialized ones too. Unity's
				// Instantiate copies only serialized fields and leaves the others at their initial
				// values, so private state carries over to the copy here but not in Unity.
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					field.SetValue(to, CopyValue(field.GetValue(from), map));
			}
		}

		private static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null || value is Delegate)
				return null;
			if (value is Object)
				return map.ContainsKey(value) ? map[value] : value;
			Type t = value.GetType();
			if (t.IsArray)
			{
				Array from = (Array)value;
				Array to = Array.CreateInstance(t.GetElementType(), from.Length);
				for (int i = 0; i < from.Length; i++)
					to.SetValue(CopyValue(from.GetValue(i), map), i);
				return to;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList to = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value)
					to.Add(CopyValue(item, map));
				return to;
			}
			if (!t.IsValueType && t.IsDefined(typeof(SerializableAttribute), false) && !(value is string))
			{
				object to = Activator.CreateInstance(t, true);
				CopyFields(value, to, t, map);
				return to;
			}
			return value;
		}

		// AddComponent: a null public array or List becomes empty and a null [Serializable] class
		// is created, recursively, as Unity's serializer does.
		internal static void ApplySerializedDefaults(object target, int depth)
		{
			if (depth > 7)
				return;
			for (Type t = target.GetType(); !IsEngineType(t); t = t.BaseType)
			{
				// Only public fields are filled. Unity also fills private fields marked with
				// SerializeField.
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					Type ft = field.FieldType;
					object value = field.GetValue(target);
					if (value != null)
						continue;
					if (ft.IsArray)
						field.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
						field.SetValue(target, Activator.CreateInstance(ft));
					else if (ft.IsClass && ft != typeof(string) && !typeof(Object).IsAssignableFrom(ft) && ft.IsDefined(typeof(SerializableAttribute), false))
					{
						object created = Activator.CreateInstance(ft, true);
						ApplySerializedDefaults(created, depth + 1);
						field.SetValue(target, created);
					}
				}
			}
		}
	}
}
