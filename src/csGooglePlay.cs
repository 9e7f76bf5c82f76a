/*
 * Wraps Google Play Games sign-in, leaderboard and achievements. It connects half a second after
 * Start, and a successful connection loads achievements and submits the saved best score. Each
 * public call checks the connection state and swallows any exception, so failures pass silently.
 */
using UnityEngine;
using System.Collections;

public class csGooglePlay : MonoBehaviour {
	
	private static csGooglePlay inst = null;
	public static csGooglePlay Inst{
		get
		{
			if ( inst == null )
			{
				inst = FindObjectOfType(typeof( csGooglePlay )) as csGooglePlay;
			}
			
			return inst;
		}
	}

		
	private void Awake() {
		// OnDestroy removes these handlers so the static events stop calling a destroyed object.
		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
		GooglePlayManager.ActionAchievementUpdated += OnAchievementUpdated;
	}

	private void OnDestroy() {
		GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
		GooglePlayManager.ActionAchievementUpdated -= OnAchievementUpdated;
	}

	IEnumerator Start() {
		
		yield return new WaitForSeconds(0.5f);
		SA_Singleton<GooglePlayConnection>.Instance.Connect();

	}
	
	public void SummitScore(int score)
	{
		try
		{
			if ( GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
			{
				SA_Singleton<GooglePlayManager>.Instance.SubmitScoreById("YOUR_LEADERBOARD_ID", score);
			}
		}
		catch
		{
			
		}
		
	}
	
	public void UnlockAcheive(string str)
	{
		try
		{
			// Unlocks only an achievement still in the revealed state.
			if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED && SA_Singleton<GooglePlayManager>.Instance.GetAchievement(str).state == GPAchievementState.STATE_REVEALED)
			{
				SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById(str);
			}
		}
		catch
		{
			
		}
		
	}
	
	public void ShowAchievement()
	{
		try
		{
			if ( GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
			{

				SA_Singleton<GooglePlayManager>.Instance.ShowAchievementsUI();
			}
			else
			{
				// When not connected, the call starts a connection instead, and the UI is not
				// shown.
				SA_Singleton<GooglePlayConnection>.Instance.Connect();
			}
		}
		catch
		{
			
		}
	}
	public void ShowLeaderBoards()
	{
		try
		{
			if ( GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
			{

				SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardById("YOUR_LEADERBOARD_ID");
			}
			else
			{
				SA_Singleton<GooglePlayConnection>.Instance.Connect();
			}
		}
		catch
		{
			
		}

	}
	
	private void ActionConnectionResultReceived(GooglePlayConnectionResult result) {
		if (result.IsSuccess) {

			SA_Singleton<GooglePlayManager>.Instance.LoadAchievements();
			
			// Submits the saved HIGHEST value as soon as the connection succeeds.
			SummitScore( csData.Inst.GetInt(csWords.HIGHEST) );
		}
	}
	
	
	private void OnAchievementUpdated(GP_AchievementResult result)
    {
        // Reloads achievements after any update so the state checked in UnlockAcheive stays
        // current.
        SA_Singleton<GooglePlayManager>.Instance.LoadAchievements();
    }
}
