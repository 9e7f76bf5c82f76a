// Stand-in for the Android native plugin's push notifications: the host's notify command
// delivers a notification through Deliver.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleCloudMessageService : SA_Singleton<GoogleCloudMessageService>
{
	public static event Action<string, Dictionary<string, object>, bool> ActionGameThriveNotificationReceived;
	static GoogleCloudMessageService() { Engine.OnReset += () => ActionGameThriveNotificationReceived = null; }

	public void InitOneSignalNotifications() {}

	/// <summary>A notification arrives; isActive is true when the game was open, false when the player opened it.</summary>
	public static void Deliver(string message, Dictionary<string, object> data, bool isActive)
	{
		if(ActionGameThriveNotificationReceived != null) ActionGameThriveNotificationReceived(message, data, isActive);
	}
}
