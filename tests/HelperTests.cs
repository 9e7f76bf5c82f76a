/*
 * Drives the battle scene and checks the helper managers: pooled damage labels, coin bursts,
 * floors and hit effects, music and sound channels, and the rate button. Each test calls
 * Play.Saved before Play.Start, because the scene reads that save when it starts. Time moves
 * forward only through "wait" commands, so an assertion placed between two waits checks a
 * half-finished animation. Pooled objects are found by their "(Clone)" names.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class HelperTests
{
	/// <summary>
	/// Returns engine objects with exactly this name, in Engine.Objects order. The damage test
	/// relies on that order to tell the first pooled label from the second.
	/// </summary>
	static GameObject[] Named(string name) { return Engine.Objects.Where(go => go.name == name).ToArray(); }

	[Fact]
	public void DamageLabelsRiseInTheirColourThenReturnToThePool()
	{
		Play.Saved();
		Play.Start("battle");
		// Kind 1 with 12 damage is expected to show "critical 12" in green. Later calls check kind
		// 0 as a yellow "miss" and kind 2 as a plain red number.
		csHUDManager.Inst.HUDUpdate(Vector3.zero, 1, 12);
		UILabel label = Named("Damage(Clone)")[0].GetComponent<UILabel>();
		Assert.Equal("critical 12", label.text);
		Assert.Equal(Color.green, label.color);
		// At 0.3 s the label should have risen partway, between 30 and 75 units. At 0.6 s it
		// should be deactivated.
		Play.Do("wait 0.3");
		Assert.InRange(label.transform.localPosition.y, 30f, 75f);
		Play.Do("wait 0.3");
		Assert.False(label.gameObject.activeSelf);
		// With the first label inactive, this call is expected to reuse it rather than clone a new
		// one, so the old reference shows the new text and colour.
		csHUDManager.Inst.HUDUpdate(Vector3.zero, 0);
		Assert.Equal("miss", label.text);
		Assert.Equal(Color.yellow, label.color);
		// The first label is active again, so this call needs a second clone, which is found at
		// index 1.
		csHUDManager.Inst.HUDUpdate(Vector3.zero, 2, 7);
		Assert.Equal("7", Named("Damage(Clone)")[1].GetComponent<UILabel>().text);
		Assert.Equal(Color.red, Named("Damage(Clone)")[1].GetComponent<UILabel>().color);
	}

	[Fact]
	public void CoinsBurstBySizeRingAndFlyAway()
	{
		Play.Saved();
		Play.Start("battle");
		// 2500 gold is expected to split into one Coin2, one Coin1 and three Coin0 objects. The
		// Gold text uses a thousands separator.
		csGameManager.Inst.CoinCoin(2500, new Vector3(5f, 0f, 0f));
		Play.Do("wait 0.5");
		Assert.Equal(2500, csGameManager.Inst.acquiredGold);
		Assert.Equal("2,500", Play.Shown("Gold"));
		Assert.Single(Named("Coin2(Clone)"));
		Assert.Single(Named("Coin1(Clone)"));
		Assert.Equal(3, Named("Coin0(Clone)").Length);
		// At 2.1 s clip sfx11 should be playing on one of the manager's channels. At 3.1 s no coin
		// object is left active.
		Play.Do("wait 1.6");
		Assert.Contains(Host.Find("GameManager").GetComponentsInChildren<AudioSource>(), a => a.isPlaying && a.clip.name == "sfx11");
		Play.Do("wait 1");
		Assert.DoesNotContain(Engine.Objects, go => go.name.StartsWith("Coin") && go.activeSelf);
	}

	[Fact]
	public void FloorsFollowTheKnightWithFlickeringWindowsAndSpentEffectsHide()
	{
		Play.Saved();
		Play.Start("battle");
		// The floor is spawned at x 20 and stays there. The loop waits in one-second steps, at
		// most ten, and stops at the first check that finds the window renderer disabled.
		csSpawnManager.Inst.SpawnFloor(20f);
		GameObject floor = Named("Floor(Clone)")[0];
		Assert.Equal(20f, floor.transform.position.x);
		MeshRenderer window = floor.GetComponentInChildren<MeshRenderer>();
		bool flickered = false;
		for(int i = 0; i < 10 && !flickered; i++)
		{
			Play.Do("wait 1");
			flickered = !window.enabled;
		}
		Assert.True(flickered);
		// Moving the knight to x 36, 16 units past the floor, should deactivate the floor within 5
		// s.
		Play.Get<csPlayer>().transform.position = new Vector3(36f, -0.64f, -1f);
		Play.Do("wait 5");
		Assert.False(floor.activeSelf);

		// A pooled hit effect activated by hand should still be visible at 0.4 s and hidden at 0.7
		// s.
		Transform hit = csObjectPool.Inst.GetHit(2);
		hit.gameObject.SetActive(true);
		Play.Do("wait 0.4");
		Assert.True(hit.gameObject.activeSelf);
		Play.Do("wait 0.3");
		Assert.False(hit.gameObject.activeSelf);
	}

	[Fact]
	public void MusicChangesTrackAndSoundChannelsDropWhatDoesNotFit()
	{
		// Music volume 0.5 is saved so the jingle's volume can be compared with it.
		Play.Saved(csWords.MUSIC_VOL, 0.5f, csWords.SFX_VOL, 1f, "INITIALIZE", 2);
		Play.Start("battle");
		// ChangeBgm is expected to play clip bgm2 on the Jingle source at the saved volume.
		csMusic.Inst.ChangeBgm(1, 2, 1f, false);
		AudioSource jingle = Host.Find("Jingle").GetComponent<AudioSource>();
		Assert.Equal("bgm2", jingle.clip.name);
		Assert.True(jingle.isPlaying);
		Assert.Equal(0.5f, jingle.volume);

		csSoundManager sfx = Host.Find("GameManager").GetComponent<csSoundManager>();
		// Nine sounds go to a manager that ends with eight channels holding sfx0 to sfx7. The
		// ninth sound is dropped, and FindChannel then returns -1.
		for(int i = 0; i < 9; i++) sfx.PlaySound(i, false, 0.5f);
		AudioSource[] channels = Host.Find("GameManager").GetComponentsInChildren<AudioSource>();
		Assert.Equal(8, channels.Length);
		Assert.Equal(Enumerable.Range(0, 8).Select(i => "sfx" + i), channels.Select(c => c.clip.name));
		Assert.Equal(-1, sfx.FindChannel());
		// StopSound mutes every channel and ResumeSound unmutes them.
		sfx.StopSound();
		Assert.All(channels, c => Assert.True(c.mute));
		sfx.ResumeSound();
		Assert.All(channels, c => Assert.False(c.mute));
		// At 0.4 s channel 0 is expected to be free again.
		Play.Do("wait 0.4");
		Assert.Equal(0, sfx.FindChannel());
		// With isSFXMute set, PlaySound is expected to leave the channels alone, so channel 0
		// stays free.
		csData.Inst.isSFXMute = true;
		sfx.PlaySound(20, false, 1f);
		Assert.Equal(0, sfx.FindChannel());
	}

	[Fact]
	public void RateButtonShowsUntilThePlayerRates()
	{
		Play.Saved();
		Play.Start("battle");
		// Retries at most 20 times until the rate button appears. The test does not fix how many
		// retries that takes.
		for(int i = 0; i < 20 && !Host.Find("RateButton").activeSelf; i++) Play.Do("click csGameManager.RetryBtn");
		Assert.True(Host.Find("RateButton").activeSelf);
		// Rating prints the store link, hides the button and stores RATE. After that, ten more
		// retries never show the button.
		Play.Do("click csGameManager.PlayStore");
		Assert.Contains(Play.Out, l => l.StartsWith("url: https://play.google.com/store/apps/details?id="));
		Assert.False(Host.Find("RateButton").activeSelf);
		Assert.True(ObscuredPrefs.GetBool(csWords.RATE));
		for(int i = 0; i < 10; i++)
		{
			Play.Do("click csGameManager.RetryBtn");
			Assert.False(Host.Find("RateButton").activeSelf);
		}
	}
}
