// Stand-in for the push notification SDK (OneSignal): no push service here; each call is logged.
using System.Collections.Generic;
using UnityEngine;

namespace OneSignalPush.MiniJSON { }

public static class OneSignal
{
	public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

	public static void Init(string appId, string googleProjectNumber, NotificationReceived handler) { Debug.Log("Push notifications started for " + appId); }
	public static void EnableInAppAlertNotification(bool enable) { Debug.Log("Push in-app alerts " + (enable ? "on" : "off")); }
}
