// Stand-in for the game engine's player services (UnityEngine): saves, time, input, levels and
// links, logging, asset loading, animation, camera, canvas, audio and sky settings. Loading a level
// or opening an address only records it: no scene files exist and nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) { return ints.TryGetValue(key, out int value) ? value : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum TouchPhase { Began, Ended }

	public struct Touch
	{
		public Vector2 position;
		public int fingerId;
		public TouchPhase phase;
	}

	/// <summary>The player's input as plain data: whoever plays the engine sets the fields.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseButtonDown, mouseButtonUp;
		public static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseButtonDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseButtonUp; }
	}

	public class AsyncOperation
	{
		internal string level;
		bool allow = true;

		public bool allowSceneActivation
		{
			get { return allow; }
			set
			{
				allow = value;
				if (value)
				{
					Application.loadedLevelName = level;
				}
			}
		}
	}

	public static class Application
	{
		/// <summary>The level last loaded (or activated after an asynchronous load).</summary>
		public static string loadedLevelName;

		public static void LoadLevel(string name) { loadedLevelName = name; }

		public static AsyncOperation LoadLevelAsync(string name) { return new AsyncOperation { level = name }; }

		public static void OpenURL(string url)
		{
			Engine.OpenedUrl = url;
			Debug.Log("OpenURL " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Resources
	{
		/// <summary>The art is missing: a blank placeholder named after the path, outside the scene.</summary>
		public static Object Load(string path) { return new GameObject(path, false); }
	}

	public class AnimationState
	{
		public float speed = 1;
		public float time;
		public float length = 1;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		public AnimationState this[string name]
		{
			get
			{
				if (!states.ContainsKey(name))
				{
					states[name] = new AnimationState();
				}
				return states[name];
			}
		}

		public bool Play(string animation)
		{
			playing = animation;
			return true;
		}

		public bool IsPlaying(string name) { return playing == name; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	public class Sprite : Object
	{
	}

	public class Material : Object
	{
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor;
		public static Material skybox;
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
	}
}

namespace UnityEngine.SceneManagement
{
	// The scripts import this namespace and call nothing in it.
	public static class SceneManager
	{
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		float fill = 1;
		public Sprite sprite;

		/// <summary>Kept within 0..1, as the engine keeps it.</summary>
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
	}

	public class Text : Behaviour
	{
		public string text;
	}

	public class Button : Behaviour
	{
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
	}

	public class PointerEventData
	{
		public Vector2 position;
		public int pointerId;
		public Camera pressEventCamera;

		public PointerEventData(EventSystem eventSystem)
		{
		}
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}
}
