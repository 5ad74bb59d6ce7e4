/*
 * Instance returns the first SoundManager in the scene, or creates one that survives scene loads.
 * Awake gives each one a looping music source and a separate sound source. The mute flags are read
 * fresh from PlayerPrefs on every check, so a toggle takes effect at the next play.
 */
using UnityEngine;

/// <summary>
/// Music and sounds, loaded from Resources by name. The mute settings are kept in PlayerPrefs
/// under "mute_music" and "mute_sound".
/// </summary>
public class SoundManager : MonoBehaviour
{
	private AudioSource music;
	private AudioSource sfx;
	private string musicName;

	public static SoundManager Instance {
		get {
			// The scene is searched on every access; nothing caches the instance.
			SoundManager instance = FindObjectOfType<SoundManager> ();
			if (instance == null) {
				GameObject go = new GameObject ("[SoundManager]");
				DontDestroyOnLoad (go);
				instance = go.AddComponent<SoundManager> ();
			}
			return instance;
		}
	}

	void Awake ()
	{
		music = gameObject.AddComponent<AudioSource> ();
		music.loop = true;
		sfx = gameObject.AddComponent<AudioSource> ();
	}

	public static bool IsMusicMute {
		get { return PlayerPrefs.GetInt ("mute_music", 0) == 1; }
	}

	public static bool IsSoundMute {
		get { return PlayerPrefs.GetInt ("mute_sound", 0) == 1; }
	}

	public static void ToggleMusic ()
	{
		PlayerPrefs.SetInt ("mute_music", IsMusicMute ? 0 : 1);
		// This reads the flag just written, so the branch follows the new setting.
		if (IsMusicMute) {
			Instance.stopMusic ();
		} else {
			Instance.playMusic (Instance.musicName);
		}
	}

	public static void ToggleSound ()
	{
		PlayerPrefs.SetInt ("mute_sound", IsSoundMute ? 0 : 1);
	}

	public void playMusic (string name)
	{
		// The name is kept even while muted, so unmuting can restart the last requested track.
		musicName = name;
		if (!IsMusicMute) {
			music.clip = Resources.Load<AudioClip> (name);
			music.Play ();
		}
	}

	public void stopMusic ()
	{
		music.Stop ();
	}

	public void playSfx (string name)
	{
		if (!IsSoundMute) {
			sfx.PlayOneShot (Resources.Load<AudioClip> (name));
		}
	}
}
