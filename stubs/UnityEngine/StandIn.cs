// The Unity stand-in's own player loop and scene list (Unity has no such class): the example
// drives it, a frame at a time, and builds each scene that it loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class StandIn
	{
		/// <summary>
		/// One frame is this much game time, scaled by Time.timeScale.
		/// </summary>
		public const float FrameTime = 0.02f;

		/// <summary>
		/// Makes the objects of the named scene; called when a load takes effect.
		/// </summary>
		public static Action<string> BuildScene;

		private class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public double resumeAt;
		}

		private static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<GameObject> toDestroy = new List<GameObject>();
		private static readonly List<Routine> routines = new List<Routine>();
		private static readonly List<Action> nextFrame = new List<Action>();
		private static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		private static string pendingScene;
		private static double time;

		public static string SceneName { get; private set; }

		public static float UnscaledTime { get; private set; }

		/// <summary>
		/// The objects of the scene, in the order they were made.
		/// </summary>
		public static IList<GameObject> Objects
		{
			get { return objects.AsReadOnly(); }
		}

		/// <summary>
		/// A new run of the game, the last one's objects gone: no scene, no time gone, time at normal
		/// speed, sound on, on line.
		/// </summary>
		public static void Reset()
		{
			objects.ForEach(Unload);
			objects.Clear();
			toDestroy.Clear();
			routines.Clear();
			nextFrame.Clear();
			keysUp.Clear();
			pendingScene = null;
			SceneName = null;
			time = 0;
			UnscaledTime = 0;
			Time.timeScale = 1;
			AudioListener.pause = false;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}

		/// <summary>
		/// The key counts as released during the next frame.
		/// </summary>
		public static void ReleaseKey(KeyCode key)
		{
			keysUp.Add(key);
		}

		/// <summary>
		/// Runs the action at the start of the next frame.
		/// </summary>
		public static void NextFrame(Action action)
		{
			nextFrame.Add(action);
		}

		/// <summary>
		/// One frame: what waited for it, Start once for each new active script, Update, FixedUpdate
		/// while time runs and no load waits, coroutines that are due, keys released, then a pending
		/// scene load.
		/// Returns whether a scene was loaded.
		/// </summary>
		public static bool Frame()
		{
			List<Action> waiting = new List<Action>(nextFrame);
			nextFrame.Clear();
			waiting.ForEach(action => action());
			time += Time.deltaTime;
			UnscaledTime += FrameTime;

			foreach (MonoBehaviour script in ActiveScripts())
			{
				if (!script.started)
				{
					script.started = true;
					Call(script, "Start");
				}
			}
			foreach (MonoBehaviour script in ActiveScripts())
			{
				Call(script, "Update");
			}
			// In Unity FixedUpdate comes before Update, so a scene that Update asks for loads before
			// the old one's next FixedUpdate.
			if (Time.timeScale > 0 && pendingScene == null)
			{
				foreach (MonoBehaviour script in ActiveScripts())
				{
					Call(script, "FixedUpdate");
				}
			}
			foreach (Routine routine in routines.ToArray())
			{
				if (!routine.owner.gameObject.activeInHierarchy)
				{
					routines.Remove(routine);
				}
				else if (time + 1e-6 >= routine.resumeAt)
				{
					Step(routine);
				}
			}
			keysUp.Clear();

			foreach (GameObject gone in toDestroy)
			{
				gone.transform.parent = null;
				RemoveWithChildren(gone);
			}
			toDestroy.Clear();

			if (pendingScene == null)
			{
				return false;
			}
			objects.ForEach(Unload);
			objects.Clear();
			routines.Clear();
			SceneName = pendingScene;
			pendingScene = null;
			BuildScene(SceneName);
			return true;
		}

		internal static void Add(GameObject created)
		{
			objects.Add(created);
		}

		internal static void Destroy(GameObject gone)
		{
			toDestroy.Add(gone);
		}

		internal static void LoadScene(string sceneName)
		{
			pendingScene = sceneName;
		}

		internal static bool KeyReleased(KeyCode key)
		{
			return keysUp.Contains(key);
		}

		/// <summary>
		/// As Unity does, runs the coroutine to its first yield at once.
		/// </summary>
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			Routine routine = new Routine { owner = owner, steps = steps };
			routines.Add(routine);
			Step(routine);
			return new Coroutine();
		}

		private static void Step(Routine routine)
		{
			if (!routine.steps.MoveNext())
			{
				routines.Remove(routine);
				return;
			}
			WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
			// A yield of anything else resumes on the next frame.
			routine.resumeAt = time + (wait == null ? 1e-5 : wait.seconds);
		}

		private static void RemoveWithChildren(GameObject gone)
		{
			Unload(gone);
			objects.Remove(gone);
			for (int i = 0; i < gone.transform.childCount; i++)
			{
				RemoveWithChildren(gone.transform.GetChild(i).gameObject);
			}
		}

		/// <summary>
		/// As in Unity, each script that has started hears OnDestroy as its object goes.
		/// </summary>
		private static void Unload(GameObject gone)
		{
			foreach (MonoBehaviour script in gone.GetComponents<MonoBehaviour>())
			{
				if (script.started && !gone.destroyed)
				{
					Send(script, "OnDestroy");
				}
			}
			gone.destroyed = true;
		}

		private static List<MonoBehaviour> ActiveScripts()
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject created in objects)
			{
				if (created.activeInHierarchy)
				{
					scripts.AddRange(created.GetComponents<MonoBehaviour>());
				}
			}
			return scripts;
		}

		/// <summary>
		/// Sends the message if the script's object is still active.
		/// </summary>
		private static void Call(MonoBehaviour script, string message)
		{
			if (script.gameObject.activeInHierarchy)
			{
				Send(script, message);
			}
		}

		/// <summary>
		/// Calls the script's own message method, private or public, if it has one.
		/// </summary>
		private static void Send(MonoBehaviour script, string message)
		{
			MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method != null)
			{
				method.Invoke(script, null);
			}
		}
	}
}
