// Stand-in for the Unity Ads service (UnityEngine.Advertisements): an ad is always ready; showing
// one prints it and reports it watched to the end on the next frame.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool IsReady(string placement) { return true; }
		public static void Show(string placement, ShowOptions options)
		{
			Engine.Log("ad: " + placement);
			Engine.Post(() => options.resultCallback(ShowResult.Finished));
		}
	}
}
