// Stand-in for the Android native plugin's Google Play games services: it connects, records
// achievement unlocks and submitted scores, and prints what it shows; the +1 button prints.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GPConnectionState { STATE_UNCONFIGURED, STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }
public enum GPAchievementState { STATE_UNLOCKED, STATE_REVEALED, STATE_HIDDEN }

public class GooglePlayConnectionResult
{
	public bool IsSuccess;
}
public class GP_AchievementResult {}
public class GPAchievement
{
	public string id;
	public GPAchievementState state = GPAchievementState.STATE_REVEALED;
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;
	public static GPConnectionState State = GPConnectionState.STATE_DISCONNECTED;
	static GooglePlayConnection()
	{
		Engine.OnReset += () => { ActionConnectionResultReceived = null; State = GPConnectionState.STATE_DISCONNECTED; };
	}

	/// <summary>
	/// Always reports success, one frame later; the plugin's real connect signs in to Google Play
	/// and can fail.
	/// </summary>
	public void Connect()
	{
		Engine.Post(() =>
		{
			State = GPConnectionState.STATE_CONNECTED;
			Engine.Log("google play: connected");
			if(ActionConnectionResultReceived != null) ActionConnectionResultReceived(new GooglePlayConnectionResult { IsSuccess = true });
		});
	}
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	public static event Action<GP_AchievementResult> ActionAchievementUpdated;
	static GooglePlayManager() { Engine.OnReset += () => ActionAchievementUpdated = null; }

	public Dictionary<string, GPAchievement> achievements = new Dictionary<string, GPAchievement>();
	public Dictionary<string, int> scores = new Dictionary<string, int>();

	public GPAchievement GetAchievement(string id)
	{
		if(!achievements.ContainsKey(id)) achievements[id] = new GPAchievement { id = id };
		return achievements[id];
	}
	public void UnlockAchievementById(string id)
	{
		GetAchievement(id).state = GPAchievementState.STATE_UNLOCKED;
		Engine.Log("achievement unlocked: " + id);
		Engine.Post(() => { if(ActionAchievementUpdated != null) ActionAchievementUpdated(new GP_AchievementResult()); });
	}
	public void SubmitScoreById(string leaderboardId, int score)
	{
		// Each submission replaces the stored score, even a lower one, where a Google Play
		// leaderboard keeps the player's best.
		scores[leaderboardId] = score;
		Engine.Log("score submitted: " + score);
	}
	/// <summary>
	/// Empty: nothing loads and no event follows, unlike the plugin, which fetches achievements
	/// from Google Play.
	/// </summary>
	public void LoadAchievements() {}
	public void ShowAchievementsUI()
	{
		List<string> unlocked = new List<string>();
		foreach(GPAchievement a in achievements.Values)
			if(a.state == GPAchievementState.STATE_UNLOCKED) unlocked.Add(a.id);
		Engine.Log("achievements: " + (unlocked.Count == 0 ? "none unlocked" : string.Join(", ", unlocked)));
	}
	public void ShowLeaderBoardById(string leaderboardId)
	{
		int score;
		scores.TryGetValue(leaderboardId, out score);
		Engine.Log("leaderboard: best " + score);
	}
}

public enum AN_PlusBtnSize { SIZE_SMALL, SIZE_MEDIUM, SIZE_TALL, SIZE_STANDARD }
public enum AN_PlusBtnAnnotation { ANNOTATION_NONE, ANNOTATION_BUBBLE, ANNOTATION_INLINE }

/// <summary>A native +1 button over the game, one per link; it outlives the scene that showed it.</summary>
public class AN_PlusButton
{
	static HashSet<string> shown = new HashSet<string>();
	static AN_PlusButton() { Engine.OnReset += () => shown.Clear(); }
	string url;

	public AN_PlusButton(string url, AN_PlusBtnSize size, AN_PlusBtnAnnotation annotation) { this.url = url; }
	public bool IsShowed { get { return shown.Contains(url); } }
	public void SetGravity(TextAnchor gravity) {}
	public void Show()
	{
		shown.Add(url);
		Engine.Log("+1 button shown");
	}
	public void Hide()
	{
		shown.Remove(url);
		Engine.Log("+1 button hidden");
	}
}
