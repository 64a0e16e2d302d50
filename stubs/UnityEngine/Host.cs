// Stand-in for the Unity player's main loop (Unity can't be had here). The host hands over the
// levels and prefabs, opens a level, steps frames and reads what was drawn; the frame runs as
// Unity's does: Awake, Start, the host's queued clicks, Update, coroutines, LateUpdate, Start for
// what the frame created, triggers, rendering, OnGUI, then pending destroys and a pending
// Application.LoadLevel.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static Action[] levels;
		public static Dictionary<string, Func<GameObject>> prefabs;
		internal static Queue<Action> events = new Queue<Action>();

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static bool buildingAsset;
		internal static int pendingLevel = -1;

		static int building;
		static List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		static List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		public static GameObject[] Objects
		{
			get { return objects.FindAll(go => !go.destroyed && go.activeInHierarchy).ToArray(); }
		}

		public static void LoadLevel(int level)
		{
			if (level < 0 || level >= levels.Length)
			{
				Debug.LogError("Level " + level + " couldn't be loaded: it is not in the level list");
				return;
			}
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent == null)
				{
					DestroyNow(go);
				}
			}
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			pendingDestroys.Clear();
			Physics.pairs.Clear();
			Physics.all.Clear();
			pendingLevel = -1;
			Application.loadedLevel = level;
			building++;
			levels[level]();
			building--;
			AwakeAll();
		}

		public static void Frame()
		{
			Input.BeginFrame();
			StartAll();
			while (events.Count > 0)
			{
				try
				{
					events.Dequeue()();
				}
				catch (Exception e)
				{
					Debug.LogError(e.GetType().Name + ": " + e.Message);
				}
			}
			Send("Update");
			// Each step advances a coroutine once per frame whatever it yielded, so a yielded
			// WaitForSeconds waits one frame here rather than the seconds Unity waits.
			foreach (KeyValuePair<MonoBehaviour, IEnumerator> coroutine in coroutines.ToArray())
			{
				if (coroutine.Key.destroyed || !coroutine.Key.gameObject.activeInHierarchy || !Step(coroutine.Key, coroutine.Value))
				{
					coroutines.Remove(coroutine);
				}
			}
			Send("LateUpdate");
			StartAll();
			Physics.SendTriggers();
			foreach (GameObject go in objects.ToArray())
			{
				Camera camera = go.GetComponent<Camera>();
				if (camera != null && camera.enabled && go.activeInHierarchy)
				{
					go.SendMessage("OnPreRender", null);
					go.SendMessage("OnPostRender", null);
				}
			}
			GUI.BeginPass();
			Send("OnGUI");
			GUI.EndPass();
			for (int i = 0; i < pendingDestroys.Count; i++)
			{
				if (pendingDestroys[i].Value <= Time.time)
				{
					Object o = pendingDestroys[i].Key;
					pendingDestroys.RemoveAt(i--);
					DestroyNow(o);
				}
			}
			objects.RemoveAll(go => go.destroyed);
			behaviours.RemoveAll(behaviour => behaviour.destroyed);
			Physics.all.RemoveAll(collider => collider.destroyed);
			Time.time += Time.deltaTime;
			if (pendingLevel >= 0)
			{
				LoadLevel(pendingLevel);
			}
		}

		// Start runs before a script's first Update, and before the physics step that follows its creation.
		static void StartAll()
		{
			foreach (MonoBehaviour behaviour in behaviours.ToArray())
			{
				if (!behaviour.started && behaviour.awoken && Runs(behaviour))
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			}
		}

		static bool Runs(MonoBehaviour behaviour)
		{
			return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour behaviour in behaviours.ToArray())
			{
				if (behaviour.started && Runs(behaviour))
				{
					Call(behaviour, message);
				}
			}
		}

		internal static void Call(Component component, string message, params object[] args)
		{
			MethodInfo method = Find(component.GetType(), message);
			if (method == null)
			{
				return;
			}
			int taken = method.GetParameters().Length;
			if (taken != 0 && taken != args.Length)
			{
				return;
			}
			try
			{
				method.Invoke(component, taken == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Log(e.InnerException, component, message);
			}
		}

		static void Log(Exception e, Component component, string message)
		{
			Debug.LogError(e.GetType().Name + ": " + e.Message + " (" + component.GetType().Name + "." + message + ")");
		}

		static MethodInfo Find(Type type, string message)
		{
			MethodInfo method;
			if (!messages.TryGetValue((type, message), out method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == message)
						{
							method = m;
							break;
						}
					}
				}
				messages[(type, message)] = method;
			}
			return method;
		}

		internal static void AwakeAll()
		{
			if (building > 0)
			{
				return;
			}
			foreach (MonoBehaviour behaviour in behaviours.ToArray())
			{
				if (!behaviour.awoken && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
				{
					behaviour.awoken = true;
					Call(behaviour, "Awake");
				}
			}
		}

		internal static GameObject LoadAsset(string path)
		{
			buildingAsset = true;
			building++;
			GameObject asset = prefabs[path]();
			building--;
			buildingAsset = false;
			asset.assetPath = path;
			return asset;
		}

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject asset = (GameObject)original;
			building++;
			// The copy is built afresh from the prefab's builder, so changes made to the loaded
			// asset don't reach clones, unlike Unity's Instantiate, which copies the original as
			// it stands.
			GameObject go = prefabs[asset.assetPath]();
			building--;
			go.name = asset.name + "(Clone)";
			if (position.HasValue)
			{
				go.transform.position = position.Value;
				go.transform.rotation = rotation.Value;
			}
			AwakeAll();
			return go;
		}

		internal static void Destroy(Object o, float t)
		{
			if (!ReferenceEquals(o, null))
			{
				pendingDestroys.Add(new KeyValuePair<Object, float>(o, Time.time + t));
			}
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed)
			{
				return;
			}
			GameObject go = o as GameObject;
			if (go == null)
			{
				Component component = (Component)o;
				component.gameObject.components.Remove(component);
				Finish(component);
				return;
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				DestroyNow(child.gameObject);
			}
			foreach (Component component in go.components.ToArray())
			{
				Finish(component);
			}
			go.destroyed = true;
			if (go.transform.parent != null)
			{
				go.transform.parent.children.Remove(go.transform);
			}
		}

		static void Finish(Component component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null && behaviour.awoken)
			{
				Call(behaviour, "OnDestroy");
			}
			component.destroyed = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (Step(owner, routine))
			{
				coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(owner, routine));
			}
			return new Coroutine();
		}

		static bool Step(MonoBehaviour owner, IEnumerator routine)
		{
			try
			{
				return routine.MoveNext();
			}
			catch (Exception e)
			{
				Log(e, owner, "coroutine");
				return false;
			}
		}
	}
}
