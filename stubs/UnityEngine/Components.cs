// Stand-in for the Unity engine's built-in components and services that the game's scripts
// call: cameras, 2D physics look-ups, animators with their clip events, audio, particles,
// resources and the application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Component
	{
		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get { return Engine.Objects.Where(go => go.tag == "MainCamera" && go.activeInHierarchy).Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
		public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
		public Vector3 WorldToViewportPoint(Vector3 p) { return p; }
		public Vector3 ViewportToWorldPoint(Vector3 p) { return p; }
	}

	public class Collider2D : Component
	{
		public Vector2 size = new Vector2(0.5f, 0.5f);
	}

	public static class Physics2D
	{
		/// <summary>The first active collider whose box around its object's position holds the point.</summary>
		public static Collider2D OverlapPoint(Vector2 point)
		{
			foreach(GameObject go in Engine.Objects)
			{
				Collider2D c = go.GetComponent<Collider2D>();
				if(c == null || !go.activeInHierarchy) continue;
				Vector3 p = go.transform.position;
				if(Math.Abs(point.x - p.x) <= c.size.x / 2f && Math.Abs(point.y - p.y) <= c.size.y / 2f) return c;
			}
			return null;
		}
	}

	public class Animator : Component
	{
		/// <summary>Each trigger's clip events: when, after the trigger, which message is sent.</summary>
		public Dictionary<string, List<KeyValuePair<float, string>>> clips = new Dictionary<string, List<KeyValuePair<float, string>>>();
		public string trigger;
		int played;

		public void AddEvent(string trigger, float time, string method)
		{
			if(!clips.ContainsKey(trigger)) clips[trigger] = new List<KeyValuePair<float, string>>();
			clips[trigger].Add(new KeyValuePair<float, string>(time, method));
		}
		/// <summary>Plays the trigger's clip; a new clip cuts the events the last one had left.</summary>
		public void SetTrigger(string name)
		{
			trigger = name;
			int clip = ++played;
			List<KeyValuePair<float, string>> events;
			if(!clips.TryGetValue(name, out events)) return;
			foreach(KeyValuePair<float, string> e in events)
				Engine.Schedule(gameObject, Time.time + e.Key, () =>
				{
					if(clip == played && gameObject.activeInHierarchy) gameObject.SendMessage(e.Value, null, SendMessageOptions.DontRequireReceiver);
				});
		}
		public static int StringToHash(string name) { return name.GetHashCode(); }
	}

	public class AudioClip : Object
	{
		public float length = 1f;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop, mute, playOnAwake = true;
		public float volume = 1f;
		bool playing;
		float end;
		/// <summary>True while a clip plays: until its length has passed, or while it loops.</summary>
		public bool isPlaying { get { return playing && (loop || Time.realtime < end); } }
		public void Play()
		{
			if(clip == null) return;
			playing = true;
			end = Time.realtime + clip.length;
		}
		public void Stop() { playing = false; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}
	public class MeshRenderer : Renderer {}
	public class ParticleSystemRenderer : Renderer
	{
		public string sortingLayerName;
	}

	public class ParticleSystem : Component
	{
		public float duration = 1f;
		/// <summary>Alive for its duration after its object was last enabled.</summary>
		public bool IsAlive(bool withChildren) { return Time.time - gameObject.activeSince < duration; }
	}

	public class TextAsset : Object
	{
		public string text;
	}
	public class Texture2D : Object {}

	public static class Resources
	{
		/// <summary>Reads Resources/&lt;path&gt;.xml beside the program.</summary>
		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
			if(typeof(T) != typeof(TextAsset) || !File.Exists(file)) return null;
			return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } as T;
		}
		/// <summary>A prefab: missing art, so a blank placeholder named after the file.</summary>
		public static Object Load(string path) { return new GameObject(Path.GetFileName(path), false); }
		public static void UnloadUnusedAssets() {}
	}

	public static class Application
	{
		public static int loadedLevel;
		public static string loadedLevelName = "";
		public static bool genuine { get { return false; } }
		public static SystemLanguage systemLanguage
		{
			get { return (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ko") ? SystemLanguage.Korean : SystemLanguage.English; }
		}
		public static void LoadLevel(int index) { Engine.QueueLoad(index, false); }
		public static void LoadLevel(string name) { Engine.QueueLoad(Engine.SceneIndex(name), false); }
		public static void LoadLevelAdditive(string name) { Engine.QueueLoad(Engine.SceneIndex(name), true); }
		public static void OpenURL(string url) { Engine.Log("url: " + url); }
		public static void Quit()
		{
			Engine.Log("quit");
			Engine.quit = true;
		}
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return "stand-in-device"; } }
	}
}
