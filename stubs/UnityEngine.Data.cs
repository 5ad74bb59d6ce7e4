// Stand-in for the Unity engine's data side (UnityEngine): PlayerPrefs kept in playerprefs.txt,
// Resources read from the game's view files, blank sounds, WWW downloads, JsonUtility and the
// Android bridge, which throws as it does off Android. Written from the game's calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string File = "playerprefs.txt";
		static readonly Dictionary<string, string> prefs = System.IO.File.Exists(File)
			? System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		static void Set(string key, object value)
		{
			prefs[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
			Save();
		}

		static void Save() { System.IO.File.WriteAllLines(File, prefs.Select(p => p.Key + "\t" + p.Value)); }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out string v) ? v : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { return int.Parse(GetString(key, defaultValue.ToString())); }
		public static float GetFloat(string key, float defaultValue = 0) { return float.Parse(GetString(key, defaultValue.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture); }

		public static void DeleteAll()
		{
			prefs.Clear();
			Save();
		}
	}

	public static class Resources
	{
		// A prefab is the name of a view file; Instantiate builds it. A sound is a blank clip.
		public static T Load<T>(string path) where T : Object
		{
			return (T)(typeof(T) == typeof(AudioClip) ? new AudioClip { name = path } : (Object)new GameObject(path, false));
		}

		// A view file: the root component's type, then a line for each wired field: its name and
		// the widget type of each child to create for it (several for an array).
		internal static GameObject Build(string view)
		{
			string[] lines = System.IO.File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", view + ".txt"));
			GameObject root = new GameObject(view);
			Component main = root.AddComponent(Host.FindType(lines[0]));
			foreach (string[] words in lines.Skip(1).Select(l => l.Split(' '))) {
				FieldInfo field = main.GetType().GetField(words[0]);
				Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
				Array made = Array.CreateInstance(type, words.Length - 1);
				for (int i = 1; i < words.Length; i++) {
					GameObject child = new GameObject(words[0]);
					child.transform.parent = root.transform;
					made.SetValue(words[i] == "GameObject" ? child : child.AddComponent(Host.FindType(words[i])), i - 1);
				}
				field.SetValue(main, field.FieldType.IsArray ? made : made.GetValue(0));
			}
			return root;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
			Debug.Log("Play " + clip.name + (loop ? " (loop)" : ""));
		}

		public void Stop()
		{
			if (isPlaying) Debug.Log("Stop " + clip.name);
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip sound) { Debug.Log("Play " + sound.name); }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public byte[] bytes;
	}

	/// <summary>
	/// A real download. WWW_BASE (default http://localhost:8000) takes the place of every URL's
	/// scheme and host, so that downloads stay on this machine.
	/// </summary>
	public class WWW
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<byte[]> task;

		public WWW(string url)
		{
			Uri uri = new Uri((Environment.GetEnvironmentVariable("WWW_BASE") ?? "http://localhost:8000").TrimEnd('/') + new Uri(url).PathAndQuery);
			Debug.Log("WWW " + uri);
			try {
				task = uri.IsFile ? Task.FromResult(System.IO.File.ReadAllBytes(uri.LocalPath)) : http.GetByteArrayAsync(uri);
			} catch (Exception e) {
				task = Task.FromException<byte[]>(e);
			}
		}

		public bool isDone { get { return task.IsCompleted; } }
		public string error { get { return task.IsFaulted ? task.Exception.InnerException.Message : task.IsCanceled ? "timed out" : null; } }
		public string text { get { return Encoding.UTF8.GetString(task.Result); } }
		public Texture2D texture { get { return new Texture2D { bytes = task.Result }; } }
	}

	public static class JsonUtility
	{
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true }); }
	}

	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className) { NoAndroid<object>(); }
		protected static T NoAndroid<T>() { throw new PlatformNotSupportedException("AndroidJavaObject: no Android here"); }
		public T Call<T>(string methodName, params object[] args) { return NoAndroid<T>(); }
		public T Get<T>(string fieldName) { return NoAndroid<T>(); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
		public T GetStatic<T>(string fieldName) { return NoAndroid<T>(); }
	}
}
