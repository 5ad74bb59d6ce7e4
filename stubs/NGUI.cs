// Stand-in for NGUI's widgets: each holds what it shows, and ToString says it (the example's look).
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
	public override string ToString() { return "label \"" + text + "\""; }
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public override string ToString() { return "sprite " + spriteName; }
}

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
	public override string ToString() { return "texture" + (mainTexture is Texture2D t ? " of " + t.bytes.Length + " bytes" : ""); }
}

public class UIToggle : MonoBehaviour
{
	public bool startsActive;
	public bool value;
	void Start() { value = startsActive; }
	public override string ToString() { return "toggle " + (value ? "on" : "off"); }
}

public class UITweener : MonoBehaviour
{
	public bool played;

	/// <summary>
	/// No animation runs: this marks the tween played and activates the object, where NGUI's tween
	/// animates over its duration.
	/// </summary>
	public void PlayForward()
	{
		played = true;
		gameObject.SetActive(true);
	}

	public override string ToString() { return GetType().Name + (played ? " played" : ""); }
}
