/*
 * Sets up OneSignal push handling when it starts. When a notification arrives while the app is not
 * active, it reads an integer "gem" value from the extra data and stops listening. When scene
 * index 1 loads, it grants any stored gems through the lobby, then unsubscribes and destroys its
 * own GameObject.
 */
using System;
using UnityEngine;


public class csPush : MonoBehaviour {
	private int gm;

	// Use this for initialization
	void Start () {
		SA_Singleton<GoogleCloudMessageService>.Instance.InitOneSignalNotifications();
		GoogleCloudMessageService.ActionGameThriveNotificationReceived += HandleNotification;
	}
	
	private void HandleNotification( string message, System.Collections.Generic.Dictionary<string,object> additionalData, bool isActive )
	{
		///? If not from user click of notification, we do nothing
		if(isActive) 
			return;
		
		GoogleCloudMessageService.ActionGameThriveNotificationReceived -= HandleNotification;
		
		
		
		if (additionalData != null && additionalData.ContainsKey("gem")) {
			
			object result = null;
			additionalData.TryGetValue ("gem", out result);
			// Int32.Parse throws if the payload value is not a plain integer.
			string stringResult = result.ToString();
			gm = Int32.Parse(stringResult);
		}
	}

    private void OnLevelWasLoaded(int level)
    {
        if (level == 1) //메인 로비로 돌아 갈때만
        {
        	if(gm > 0) { csLobbyManager.Inst.AddGems(gm); gm = 0; }
            GoogleCloudMessageService.ActionGameThriveNotificationReceived -= HandleNotification;
            Destroy(gameObject);
        }
    }
}
