// Stand-in for the Android native plugin's base pieces: its singleton, its settings, package
// info (a package that is not the paid one unless a test installs another), the licence check
// (always refused), and the toast, message, preloader and share calls, which print.
using System;
using UnityEngine;

public class SA_Singleton<T> where T : class, new()
{
	static T instance;
	static SA_Singleton() { Engine.OnReset += () => instance = null; }
	public static T Instance
	{
		get
		{
			if(instance == null) instance = new T();
			return instance;
		}
	}
}

public class AndroidNativeSettings
{
	public static readonly AndroidNativeSettings Instance = new AndroidNativeSettings();
	public string base64EncodedPublicKey = "";
}

public class PackageAppInfo
{
	public string packageName;
	public string versionCode;
}

public class AndroidAppInfoLoader : SA_Singleton<AndroidAppInfoLoader>
{
	public static event Action<PackageAppInfo> ActionPacakgeInfoLoaded;
	static AndroidAppInfoLoader() { Engine.OnReset += () => ActionPacakgeInfoLoaded = null; }

	/// <summary>The package as installed on this device.</summary>
	public PackageAppInfo installed = new PackageAppInfo { packageName = "stand.in.package", versionCode = "1" };
	public PackageAppInfo PacakgeInfo;

	public void LoadPackageInfo()
	{
		PacakgeInfo = installed;
		Engine.Post(() => { if(ActionPacakgeInfoLoaded != null) ActionPacakgeInfoLoaded(PacakgeInfo); });
	}
}

public enum AN_LicenseRequestResult { RESULT_LICENSED, RESULT_NOT_LICENSED, RESULT_RETRY }

public class AN_LicenseManager : SA_Singleton<AN_LicenseManager>
{
	public static event Action<AN_LicenseRequestResult> OnLicenseRequestResult;
	static AN_LicenseManager() { Engine.OnReset += () => OnLicenseRequestResult = null; }

	/// <summary>The licence server stand-in refuses every request.</summary>
	public void StartLicenseRequest(string publicKey)
	{
		Engine.Post(() => { if(OnLicenseRequestResult != null) OnLicenseRequestResult(AN_LicenseRequestResult.RESULT_NOT_LICENSED); });
	}
}

public static class AndroidToast
{
	public static void ShowToastNotification(string text) { Engine.Log("toast: " + text); }
	public static void ShowToastNotification(string text, int duration) { Engine.Log("toast: " + text); }
}

public class AndroidMessage
{
	public static AndroidMessage Create(string title, string message)
	{
		Engine.Log("message: " + title + ": " + message);
		return new AndroidMessage();
	}
}

public static class AndroidNativeUtility
{
	public static void ShowPreloader(string title, string message) { Engine.Log("preloader: " + title + ": " + message); }
	public static void HidePreloader() {}
}

public static class AndroidSocialGate
{
	public static void StartShareIntent(string title, string text, Texture2D image, string filter)
	{
		Engine.Log("share: " + title + ": " + text);
	}
}
