// Stand-in for the rest of the Unity engine API the game calls: time, input, logging, preferences, application and
// scene loading, resources, and the engine's own components (camera, renderer, particles, animator, colliders).
// The renderer draws nothing; the host reads Engine.Screen() instead.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		internal static void Advance()
		{
			unscaledDeltaTime = Engine.frameStep;
			deltaTime = Engine.frameStep * timeScale;
			time += deltaTime;
		}
		internal static void Reset() { timeScale = 1f; deltaTime = 0; unscaledDeltaTime = 0; time = 0; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>Input as the device gives it; the host sets it (SetMouseUp, SetMouseDown, SetTouches) before running frames.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		static bool upPending, downPending, up, down;
		static Touch[] touches = new Touch[0];

		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		/// <summary>Host: the button goes down at pos during the next frame.</summary>
		public static void SetMouseDown(Vector3 pos) { mousePosition = pos; downPending = true; }
		/// <summary>Host: the button is released at pos during the next frame.</summary>
		public static void SetMouseUp(Vector3 pos) { mousePosition = pos; upPending = true; }
		/// <summary>Host: the touches seen from the next frame on (none: no finger).</summary>
		public static void SetTouches(params Touch[] t) { touches = t; }

		internal static void BeginFrame()
		{
			up = upPending; down = downPending; upPending = downPending = false;
		}
		internal static void EndFrame() { up = down = false; }
	}

	public static class Debug
	{
		/// <summary>Where log lines go (the host may silence them).</summary>
		public static System.IO.TextWriter output = Console.Out;
		public static void Log(object message) { output.WriteLine("[log] " + message); }
		public static void LogWarning(object message) { output.WriteLine("[warning] " + message); }
		public static void LogError(object message) { output.WriteLine("[error] " + message); }
	}

	/// <summary>Preferences kept in memory for the life of the process.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static void DeleteAll() { prefs.Clear(); }
		public static void Save() { }
	}

	public static class Application
	{
		public static bool isPlaying { get { return true; } }
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>Loads the scene at the end of the current frame (at once when no frame is running).</summary>
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
	}

	public static class Screen
	{
		public static int width = 640;
		public static int height = 960;
	}

	public static class Resources
	{
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			List<Object> found = Engine.objects.ToArray().SelectMany(o => o.components.Cast<Object>().Prepend(o))
				.Where(type.IsInstanceOfType).ToList();
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 1f;
		/// <summary>Orthographic projection: the camera's position is the screen's centre, orthographicSize half its height.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float pixels = Screen.height / 2f / orthographicSize;
			Vector3 d = position - transform.position;
			return new Vector3(Screen.width / 2f + d.x * pixels, Screen.height / 2f + d.y * pixels, d.z);
		}
	}

	public class Material : Object
	{
		public Material(string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Collider : Behaviour { }
	public class BoxCollider : Collider { }

	public struct AnimatorStateInfo
	{
		public float normalizedTime;
		public int fullPathHash;
	}

	/// <summary>Plays one state at a time; its normalized time runs from 0 to 1 in `length` seconds and on.</summary>
	public class Animator : Behaviour
	{
		public float length = 1f;
		AnimatorStateInfo state;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return state; }
		public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f)
		{
			state.fullPathHash = stateNameHash;
			state.normalizedTime = normalizedTime;
		}
		public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { Play(stateName.GetHashCode(), layer, normalizedTime); }
		internal override void EngineUpdate() { if (enabled) state.normalizedTime += Time.deltaTime / length; }
	}
}
