/*
 * Checks the unlock rules applied to a run's counters and to wave and kill milestones.
 * RunEndingWith seeds a save, starts a battle, taps to start, lets the caller set counters on
 * csGameManager, and then calls Fail, which is where the checks run. Outcomes are read from
 * ObscuredPrefs quantities, the BOX counter, and csData's itemEvent and itemString.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class RulesTests
{
	/// <summary>A run that ends with the given counters after the first wave started.</summary>
	static void RunEndingWith(System.Action<csGameManager> counters, params object[] saved)
	{
		// saved goes to Play.Saved as key/value pairs, so it needs an even count with string keys.
		Play.Saved(saved);
		Play.Start("battle");
		Play.Do("click csGameManager.TapToStart");
		// Counters are set after the first wave has started and before Fail reads them.
		counters(csGameManager.Inst);
		csGameManager.Inst.Fail();
	}

	[Fact]
	public void HiddenChecksUnlockTheirItemByTheRunsCounters()
	{
		// Ten first torches unlock power 7 and set learnBerserkEvent.
		RunEndingWith(g => g.firstTorch = 10);
		Assert.Equal(1, ObscuredPrefs.GetInt(csWords.POWER_QUANT + 7));
		Assert.True(csData.Inst.learnBerserkEvent);

		// One barrel and one chest unlock magic 6 and leave BOX at 0. The discovery message
		// appears when the lobby room is next opened.
		RunEndingWith(g => { g.barrelBreak = 1; g.chestBreak = 1; });
		Assert.Equal(1, ObscuredPrefs.GetInt(csWords.MAGIC_QUANT + 6));
		Assert.Equal(0, ObscuredPrefs.GetInt(csWords.BOX));
		Play.Do("click csGameManager.MainBtn", "wait 0.2", "click csLobbyManager.SelectRoom");
		Assert.Equal("You discovered new magic spell", Play.Shown("InfoMessage"));
		Assert.True(Host.Find("CharaBox").activeSelf);

		RunEndingWith(g => { g.firstSkill = 1; g.secondSkill = 1; });
		Assert.Equal("ring6", csData.Inst.itemString);

		RunEndingWith(g => g.secondTorch = 1, csWords.TORCH, 617);
		Assert.Equal("neck6", csData.Inst.itemString);

		// With neck 7 equipped, two broken barrels only raise BOX from 429 to 431, and no item
		// event is raised.
		RunEndingWith(g => g.barrelBreak = 2, csWords.BOX, 429, csWords.NECK0_EQUIPPED, 7);
		Assert.Equal(431, ObscuredPrefs.GetInt(csWords.BOX));
		Assert.False(csData.Inst.itemEvent);
	}

	[Fact]
	public void WaveAndKillChecksGrantOnlyTheHighestTierOneItemAtATime()
	{
		Play.Saved(csWords.NECK1_EQUIPPED, 3);
		Play.Start("lobby");
		// WaveCheck(400) raises no event. WaveCheck(150) gives neck2 and adds nothing to neck 1.
		csData.Inst.WaveCheck(400);
		Assert.False(csData.Inst.itemEvent);
		csData.Inst.WaveCheck(150);
		Assert.Equal("neck2", csData.Inst.itemString);
		Assert.Equal(0, ObscuredPrefs.GetInt(csWords.NECK_QUANT + 1));
		// While itemEvent is still set, DeathCheck grants nothing. Once it is cleared, 500 kills
		// give ring1.
		csData.Inst.kill = 500;
		csData.Inst.DeathCheck();
		Assert.Equal(0, ObscuredPrefs.GetInt(csWords.RING_QUANT + 1));
		csData.Inst.itemEvent = false;
		csData.Inst.DeathCheck();
		Assert.Equal("ring1", csData.Inst.itemString);
		Assert.Equal(1, ObscuredPrefs.GetInt(csWords.RING_QUANT + 1));
	}
}
