/*
 * Download coroutines: yielding the WWW suspends until it finishes. The text is then parsed as
 * JSON of type T, or the image is set on a UITexture. Errors go to onError, or for images they are
 * dropped.
 */
using System;
using System.Collections;
using UnityEngine;

public class BPNetworkUtils
{
	public static bool IsNetworkAvailable {
		get { return Application.internetReachability != NetworkReachability.NotReachable; }
	}

	public static IEnumerator DownloadTxt<T> (string url, Action<T> onSuccess, Action<string> onError)
	{
		WWW www = new WWW (url);
		yield return www;
		if (string.IsNullOrEmpty (www.error)) {
			onSuccess (JsonUtility.FromJson<T> (www.text));
		} else {
			onError (www.error);
		}
	}

	public static IEnumerator DownloadImage (UITexture texture, string url)
	{
		WWW www = new WWW (url);
		yield return www;
		if (string.IsNullOrEmpty (www.error)) {
			texture.mainTexture = www.texture;
		}
	}
}
