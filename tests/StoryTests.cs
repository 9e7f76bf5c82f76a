/*
 * Checks the story and item-reveal scenes. TapThrough taps while the chat label is showing and
 * waits in half-second steps until the scene changes, then returns the Chat lines in order.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class StoryTests
{
	/// <summary>Taps through a scene until it is left; the chat lines it showed, in order.</summary>
	static string[] TapThrough(string scene)
	{
		// Stops after 60 steps, about 30 s, so a scene that never ends fails the assertions
		// instead of hanging.
		for(int i = 0; i < 60 && Application.loadedLevelName == scene; i++)
		{
			if(Host.Find("LabelHolder").activeSelf) Play.Do("tap 0 0");
			Play.Do("wait 0.5");
		}
		return Play.Out.Where(l => l.StartsWith("Chat: ")).Select(l => l.Substring(6)).ToArray();
	}

	[Fact]
	public void StoriesStepThroughTheirLinesThenSaveTheNextStoryAndGoToBattle()
	{
		// Stories 0 to 2 show 9, 9 and 10 lines. Each run saves the next story number and then
		// passes through load to battle.
		int[] lines = { 9, 9, 10 };
		for(int story = 0; story < 3; story++)
		{
			Play.Saved(csWords.STORY, story, csWords.WAVE, 500);
			System.Environment.SetEnvironmentVariable("LANG", "ko_KR.UTF-8");
			Play.Start("lobby");
			Play.Do("click csLobbyManager.BattleBtn");
			Assert.Equal(story.ToString(), Application.loadedLevelName);
			// Only stories after the first have a Backdrop.
			Assert.Equal(story != 0, Engine.Objects.Any(go => go.name == "Backdrop"));
			string[] shown = TapThrough(story.ToString());
			Assert.Equal(Enumerable.Range(1, lines[story]).Select(i => "(대사 " + i + ")"), shown);
			Assert.Equal(story + 1, ObscuredPrefs.GetInt(csWords.STORY));
			Assert.Contains("scene: load", Play.Out);
			Play.Do("wait 0.2");
			Assert.Equal("battle", Application.loadedLevelName);
		}
	}

	[Fact]
	public void ItemRevealShowsTheWaitingItemThenReturnsToTheLobby()
	{
		Play.Saved();
		Play.Start("battle");
		csData.Inst.itemEvent = true;
		csData.Inst.itemString = "neck2";
		// A pending item event sends the main button to scene -100. That scene shows the item
		// sprite and two lines, then returns to the lobby.
		Play.Do("click csGameManager.MainBtn", "wait 0.2");
		Assert.Equal("-100", Application.loadedLevelName);
		Assert.Equal("neck2", Host.Find("Item").GetComponent<tk2dSprite>().spriteName);
		Assert.Equal(new[] { "(line 1)", "(line 2)" }, TapThrough("-100"));
		Assert.Equal("lobby", Application.loadedLevelName);
	}
}
