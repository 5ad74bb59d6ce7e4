/*
 * Passes a message straight on to Unity's Debug.Log.
 */
using UnityEngine;

public class BPDebug
{
	public static void LogMessage (string message)
	{
		Debug.Log (message);
	}
}
