// The start: plays Unity's part. It builds each scene as Unity would load it, runs frames and
// takes typed commands, one a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Load calls this through Host.buildScene after clearing the old scene's objects.
/// </summary>
public static class Scenes
{
	public const int LevelCoins = 20;

	public static void Build(string scene)
	{
		int level;
		if (scene == "Home") {
			GameObject.Instantiate(Resources.Load<GameObject>("HomeManager"));
		} else if (scene == "LoadingScene") {
			new GameObject("LoadingManager").AddComponent<LoadingManager>();
		} else if (scene.StartsWith("Level") && int.TryParse(scene.Substring(5), out level) && level >= 1 && level <= 10) {
			new GameObject("Player").AddComponent<Player>();
			GameObject.Instantiate(Resources.Load<GameObject>("HudManager"));
			new GameObject("PipeMovement").AddComponent<PipeMovement>();
			for (int i = 0; i < LevelCoins; i++) new GameObject("CoinSwing").AddComponent<CoinSwing>();
			new GameObject("FadeEffect").AddComponent<FadeEffect>();
			// GameManager comes last because AddComponent runs Awake at once, so every object
			// above already exists when its Awake runs.
			new GameObject("GameManager").AddComponent<GameManager>();
		} else {
			Debug.LogError("Scene '" + scene + "' couldn't be loaded");
		}
	}
}

public static class Program
{
	public static void Main()
	{
		Host.buildScene = Scenes.Build;
		// This only records the name, and Home is built at the end of the first frame that Run
		// steps.
		Application.LoadLevel("Home");
		// 0.1 seconds at 0.05 seconds per frame is two frames.
		Host.Run(0.1f);
		string line;
		while (!Application.hasQuit && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try {
				if (words.Length > 0) Command(words);
			} catch (Exception e) {
				Console.WriteLine("? " + (e.InnerException ?? e).Message);
			}
		}
	}

	static void Command(string[] w)
	{
		switch (w[0]) {
		case "look":
			Console.WriteLine("Scene " + Application.loadedLevelName);
			// Identical lines are merged, so the twenty coins print once as "CoinSwing: CoinSwing
			// (x20)".
			foreach (var same in Host.Active.Select(g => g.name + ": " + string.Join(", ", g.GetComponents<Component>())).GroupBy(s => s))
				Console.WriteLine("  " + same.Key + (same.Count() > 1 ? " (x" + same.Count() + ")" : ""));
			break;
		case "wait":
			// Run has already stepped its frames, so return skips the extra Frame below.
			Host.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
			return;
		case "key":
			Host.Press(Enum.Parse<KeyCode>(w[1]));
			return;
		case "load":
			GameObject.Instantiate(Resources.Load<GameObject>(w[1]));
			break;
		case "set":
			// Takes "Type.field value", as in "set InterAdManager.answer False"; the field must be
			// static, since no object is passed to SetValue.
			FieldInfo field = Host.FindType(w[1].Split('.')[0]).GetField(w[1].Split('.')[1]);
			field.SetValue(null, Parse(w[2], field.FieldType));
			break;
		default:
			// A button or another script: the public method on the newest active component of that type.
			MonoBehaviour target = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Last(m => m.GetType().Name == w[0]);
			// The words after the method name are its arguments, so their count picks the
			// overload.
			MethodInfo method = target.GetType().GetMethods().First(m => m.Name == w[1] && m.GetParameters().Length == w.Length - 2);
			method.Invoke(target, method.GetParameters().Select((p, i) => Parse(w[i + 2], p.ParameterType)).ToArray());
			break;
		}
		// Every other command is followed by one frame, so Start, Update, waiting coroutines and
		// any pending load run.
		Host.Frame();
	}

	static object Parse(string value, Type type)
	{
		return type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
	}
}
