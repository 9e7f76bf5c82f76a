// Stand-in for the Android native plugin's Twitter client: it signs in when asked, and a post
// prints its text and reports success on the next frame.
using System;
using UnityEngine;

public class TWResult
{
	public bool IsSucceeded;
}

public class AndroidTwitterManager : SA_Singleton<AndroidTwitterManager>
{
	public event Action<TWResult> OnPostingCompleteAction;
	public bool IsAuthed;

	public void Init() {}
	public void AuthenticateUser()
	{
		IsAuthed = true;
		Engine.Log("twitter: signed in");
	}
	public void Post(string text, Texture2D image)
	{
		Engine.Log("tweet: " + text);
		Engine.Post(() => { if(OnPostingCompleteAction != null) OnPostingCompleteAction(new TWResult { IsSucceeded = true }); });
	}
}
