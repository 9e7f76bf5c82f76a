/*
 * Public parameterless handlers that each open one fixed web or store address through
 * Application.OpenURL; only the rating handler also changes saved data.
 */
using UnityEngine;

public class csLink : MonoBehaviour
{
	public void Homepage()
	{
		string url = "http://studio.example/home";
		Application.OpenURL(url);
	}
	
	public void TwitterBtn()
	{
		string twitterURL = "https://twitter.com/example_studio";
		Application.OpenURL(twitterURL);
	}
	public void FacebookBtn()
	{
		string facebookURL = "https://www.facebook.com/example_studio";
		Application.OpenURL(facebookURL);
	}
	public void InstaBtn()
	{
		string instagramURL = "https://instagram.com/example_studio";
		Application.OpenURL(instagramURL);
	}
	
	public void NKSeries()
	{
		// Opens a store search results page rather than a single app page.
		string playstoreURL = "https://play.google.com/store/search?q=noname%20knight&c=apps";
		Application.OpenURL(playstoreURL);
	}
	
	public void PlayStore()
	{
		// Sets the rate flag only when it is not already true, so repeat presses skip the write,
		// and the store page opens either way.
		if (!csData.Inst.GetBool(csWords.RATE))
		{
			csData.Inst.Set(csWords.RATE, true);
		}
		string playstoreURL = "https://play.google.com/store/apps/details?id=com.bririfen.nnmfghtr3paid";
		Application.OpenURL(playstoreURL);
	}
	
	public void GetItOn()
	{
		string playstoreURL = "https://play.google.com/store/apps/details?id=com.bririfen.nnmfghtr3";
		Application.OpenURL(playstoreURL);
	}
}
