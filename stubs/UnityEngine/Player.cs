// Stand-in for the engine's player loop and its services (UnityEngine): frames, time, input, yield
// instructions, levels and the application. Player, Input.Press, Input.PressMouseButton and
// Application.levels are the host's, as the example plays the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Player
	{
		internal static List<(MonoBehaviour owner, string methodName, float time)> s_invokes = new List<(MonoBehaviour owner, string methodName, float time)>();
		internal static List<IEnumerator> s_routines = new List<IEnumerator>();

		/// <summary>
		/// One frame: the clock moves on, level loads advance, Start and Update run, due invokes run,
		/// coroutines resume, then the input of the frame is cleared.
		/// </summary>
		public static void Step(float seconds)
		{
			Time.deltaTime = seconds;
			Time.realtimeSinceStartup += seconds;
			foreach (AsyncOperation operation in Application.s_loads.ToArray())
			{
				operation.Advance();
			}
			foreach (GameObject gameObject in GameObject.s_all.ToArray())
			{
				foreach (Component component in gameObject.m_components.ToArray())
				{
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (behaviour != null && behaviour.m_live)
					{
						if (!behaviour.m_started)
						{
							behaviour.m_started = true;
							behaviour.Call("Start");
						}
						behaviour.Call("Update");
					}
				}
			}
			foreach ((MonoBehaviour owner, string methodName, float time) invoke in Player.s_invokes.FindAll(invoke => invoke.time <= Time.realtimeSinceStartup))
			{
				Player.s_invokes.Remove(invoke);
				invoke.owner.Call(invoke.methodName);
			}
			foreach (IEnumerator routine in Player.s_routines.ToArray())
			{
				YieldInstruction instruction = routine.Current as YieldInstruction;
				if ((instruction == null || instruction.Done()) && !routine.MoveNext())
				{
					Player.s_routines.Remove(routine);
				}
			}
			Input.s_keys.Clear();
			Input.s_mouseButtons.Clear();
		}

		/// <summary>
		/// Drops every object, invoke, coroutine and load, as a new start of the player would.
		/// </summary>
		public static void Reset()
		{
			GameObject.s_all.Clear();
			Player.s_invokes.Clear();
			Player.s_routines.Clear();
			Application.s_loads.Clear();
			Application.isQuitting = false;
			Application.loadedLevelName = null;
		}
	}

	public static class Time
	{
		public static float realtimeSinceStartup { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode
	{
		Escape = 27
	}

	/// <summary>
	/// Pressed keys and mouse buttons hold for the next frame.
	/// </summary>
	public static class Input
	{
		internal static HashSet<KeyCode> s_keys = new HashSet<KeyCode>();
		internal static HashSet<int> s_mouseButtons = new HashSet<int>();

		public static bool GetKeyDown(KeyCode key)
		{
			return Input.s_keys.Contains(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return Input.s_mouseButtons.Contains(button);
		}

		public static void Press(KeyCode key)
		{
			Input.s_keys.Add(key);
		}

		public static void PressMouseButton(int button)
		{
			Input.s_mouseButtons.Add(button);
		}
	}

	public class YieldInstruction
	{
		internal virtual bool Done()
		{
			return true;
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		private float m_until;

		public WaitForSeconds(float seconds)
		{
			this.m_until = Time.realtimeSinceStartup + seconds;
		}

		internal override bool Done()
		{
			return Time.realtimeSinceStartup >= this.m_until;
		}
	}

	/// <summary>
	/// A level load whose progress rises a quarter each frame; at the end the level is loaded.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
		private string m_levelName;

		internal AsyncOperation(string levelName)
		{
			this.m_levelName = levelName;
		}

		public float progress { get; internal set; }
		public bool isDone { get; internal set; }

		internal void Advance()
		{
			this.progress = Math.Min(1f, this.progress + 0.25f);
			if (this.progress >= 1f)
			{
				Application.s_loads.Remove(this);
				Application.LoadLevel(this.m_levelName);
				this.isDone = true;
			}
		}

		internal override bool Done()
		{
			return this.isDone;
		}
	}

	public static class Application
	{
		internal static List<AsyncOperation> s_loads = new List<AsyncOperation>();
		private static string s_dataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.Combine(Path.GetTempPath(), "game-data");

		/// <summary>
		/// The build settings: each level's name with the code that builds it.
		/// </summary>
		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();

		public static string loadedLevelName { get; internal set; }
		public static bool isQuitting { get; internal set; }

		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(Application.s_dataPath);
				return Application.s_dataPath;
			}
			set
			{
				Application.s_dataPath = value;
			}
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit()");
			Application.isQuitting = true;
		}

		public static bool CanStreamedLevelBeLoaded(string levelName)
		{
			return Application.levels.ContainsKey(levelName);
		}

		/// <summary>
		/// Builds the level beside what is loaded; nothing is destroyed.
		/// </summary>
		public static void LoadLevel(string levelName)
		{
			Application.levels[levelName]();
			Application.loadedLevelName = levelName;
		}

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			AsyncOperation operation = new AsyncOperation(levelName);
			Application.s_loads.Add(operation);
			return operation;
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Nothing is loaded from resources here, so the unload is finished at once.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation(null) { progress = 1f, isDone = true };
		}
	}

	public static class Caching
	{
		public static bool ready
		{
			get { return true; }
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Random
	{
		private static System.Random s_random = new System.Random();

		public static int Range(int min, int max)
		{
			return Random.s_random.Next(min, max);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white
		{
			get { return new Color(1f, 1f, 1f, 1f); }
		}
	}
}
