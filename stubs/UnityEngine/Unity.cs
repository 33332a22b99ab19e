// Stand-in for the rest of the Unity API that the scripts call (UnityEngine): time, preferences, input, GUI,
// colliders, cameras and components whose drawing or sound stays plain.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Game time and delta time scale with timeScale; at 0 the frames go on but game time stands.
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static bool HasKey(string key) { return ints.ContainsKey(key); }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		public static int loadedLevel { get; private set; }

		// Clears the scene, builds the scene registered as that number, then sends OnLevelWasLoaded.
		public static void LoadLevel(int index)
		{
			loadedLevel = index;
			Engine.Load(index);
		}
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 800; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
	}

	// A tap arrives as the mouse button going up for one frame.
	public static class Input
	{
		internal static bool mouseUp;

		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
	}

	public static class GUI
	{
		public static Matrix4x4 matrix;
		public static void DrawTexture(Rect position, Texture2D image) { }
		public static void Label(Rect position, string text, GUIStyle style) { Engine.Show(text); }
		// Nothing clicks an immediate-mode button here; a tap comes through Input.
		public static bool Button(Rect position, string text, GUIStyle style) { return false; }
	}

	public class GUISkin
	{
		public GUIStyle[] customStyles;
	}

	public class GUIStyle { }
	public class Texture2D { }
	public class Material { }

	public static class RenderSettings
	{
		public static Color fogColor;
		public static Color ambientLight;
		public static Material skybox;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class Collider : Component
	{
		public bool enabled = true;
	}

	// An axis-aligned box of that size around the object's position.
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
		internal Vector3? last;
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return ReferenceEquals(go, null) ? null : go.GetComponent<Camera>();
			}
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools;
		public void SetBool(string name, bool value) { (bools = bools ?? new Dictionary<string, bool>())[name] = value; }
	}

	public class Animation : Behaviour { }

	public class GUITexture : Behaviour
	{
		public Color color = new Color(1, 1, 1, 1);
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}
}
