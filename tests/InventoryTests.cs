/*
 * Checks the lobby equipment screen: what each Select button shows, how upgrades spend gold, how
 * equipping swaps items between a slot and the inventory, and the first-run tutorial. Values are
 * seeded into ObscuredPrefs through Play.Saved before Play.Start loads the lobby. Results are read
 * back from the prefs, from host lines through Play.Shown, and from sprite names. Commands take
 * the form "click Class.Method", with an optional argument such as an item index.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class InventoryTests
{
	/// <summary>
	/// Icons are compared by the name of the tk2dSprite on the named object.
	/// </summary>
	static string Sprite(string name) { return Host.Find(name).GetComponent<tk2dSprite>().spriteName; }
	/// <summary>
	/// Lists the active inventory entries as "name:sprite", in csInventory.items order. Inactive
	/// entries are unused slots and are left out.
	/// </summary>
	static string[] HeldItems()
	{
		return csInventory.Inst.items.Where(i => i.gameObject.activeSelf).Select(i => i.name + ":" + i.spriteName).ToArray();
	}

	[Fact]
	public void EachSelectShowsInfoIconsCostAndTheHeldItemsOfItsKind()
	{
		// Seeds torso 12 and sword 3, rings 2 and 6 held with ring 4 equipped, magic 3 equipped at
		// skill level 10, one magic 1 and one power 5.
		Play.Saved(csWords.LEVEL_TORSO, 12, csWords.LEVEL_SWORD, 3, csWords.RING_QUANT + 2, 1, csWords.RING_QUANT + 6, 1, csWords.RING0_EQUIPPED, 4,
			csWords.MAGIC0_EQUIPPED, 3, csWords.LEVEL_SKILL + 3, 10, csWords.MAGIC_QUANT + 1, 1, csWords.POWER_QUANT + 5, 1);
		Play.Start("lobby");
		Play.Do("click csLobbyManager.SelectTorso");
		// Torso at level 12 shows hp 732 and an upgrade cost of 1300. No torso items are listed.
		Assert.Equal("lv 12", Play.Shown("LevelNow"));
		Assert.Equal("max level is head level / hp 732", Play.Shown("EffectNow"));
		Assert.Equal("1300", Play.Shown("UpgradeCost"));
		Assert.Equal("5", Sprite("EquipIcon"));
		Assert.Empty(HeldItems());
		Play.Do("click csLobbyManager.SelectSword");
		Assert.Equal("atk 18", Play.Shown("EffectNow"));
		Assert.Equal("swd0", Sprite("EquipIcon"));
		Play.Do("click csLobbyManager.SelectRing");
		// The equipped ring 4 appears on InventoryIcon, and only the unequipped rings 2 and 6 are
		// listed.
		Assert.Equal("ring of muscle / atk +30%", Play.Shown("EffectNow"));
		Assert.Equal("ring4", Sprite("InventoryIcon"));
		Assert.Equal(new[] { "2:ring2", "6:ring6" }, HeldItems());
		Play.Do("click csLobbyManager.SelectSkill0");
		// Skill slot 0 shows magic 3's text and a cost of 1100 at level 10. It lists only the
		// unequipped magic 1.
		Assert.Equal("insect swarm / target : all the enemy : bind enemy / duration 1.1", Play.Shown("EffectNow"));
		Assert.Equal("1100", Play.Shown("UpgradeCost"));
		Assert.Equal(new[] { "1:skl1" }, HeldItems());
		// Power slot 1 and the neck slot list nothing. Power slot 0 is expected to list pwr1 and
		// pwr5 in index order.
		Play.Do("click csLobbyManager.SelectPower1", "click csLobbyManager.SelectNeck");
		Assert.Empty(HeldItems());
		Play.Do("click csLobbyManager.SelectPower0");
		Assert.Equal(new[] { "1:pwr1", "5:pwr5" }, HeldItems());
		Assert.Equal("100", Play.Shown("UpgradeCost"));
	}

	[Fact]
	public void UpgradesSpendTheShownGoldOrWarn()
	{
		// Seeds 750 gold, head 2, arm 1, and skill 2 at level 250, which this test expects to be
		// the cap.
		Play.Saved(csWords.GOLD, 750, csWords.LEVEL_HEAD, 2, csWords.LEVEL_ARM, 1, csWords.MAGIC0_EQUIPPED, 2, csWords.LEVEL_SKILL + 2, 250);
		Play.Start("lobby");
		// Arm 1 to 2 costs 200 and leaves 550. The next arm level would cost 300.
		Play.Do("click csLobbyManager.SelectArm", "click csInventory.Upgrade");
		Assert.Equal(2, ObscuredPrefs.GetInt(csWords.LEVEL_ARM));
		Assert.Equal(550f, ObscuredPrefs.GetFloat(csWords.GOLD));
		Assert.Equal("550", Play.Shown("Gold"));
		Assert.Equal("lv 2", Play.Shown("LevelNow"));
		Assert.Equal("300", Play.Shown("UpgradeCost"));
		Assert.StartsWith("hp 150 / mp 150 / atk 24 ", Play.Shown("CharaInfo"));
		// Arm may not go past head level. At arm 2 and head 2 the upgrade is refused with a
		// message and no gold is spent.
		Play.Do("click csInventory.Upgrade");
		Assert.Equal("max level is head level", Play.Shown("InfoMessage"));
		Play.Do("click csLobbyManager.SelectHead", "click csInventory.Upgrade");
		Assert.Equal(3, ObscuredPrefs.GetInt(csWords.LEVEL_HEAD));
		// A further head upgrade is refused for lack of gold, and the head level stays at 3.
		Play.Do("click csInventory.Upgrade");
		Assert.Equal("Not enough gold", Play.Shown("InfoMessage"));
		Assert.Equal(3, ObscuredPrefs.GetInt(csWords.LEVEL_HEAD));
		// Skill 2 at level 250 is refused with "max level" and keeps its level.
		Play.Do("click csLobbyManager.SelectSkill0", "click csInventory.Upgrade");
		Assert.Equal(250, ObscuredPrefs.GetInt(csWords.LEVEL_SKILL + 2));
		Assert.Equal("max level", Play.Shown("InfoMessage"));
		// After the ring upgrade, gold is expected to be 250.
		Play.Do("click csLobbyManager.SelectRing", "click csInventory.Upgrade");
		Assert.Equal(250f, ObscuredPrefs.GetFloat(csWords.GOLD));
	}

	[Fact]
	public void EquippedItemsSwapWithTheInventoryAndTakeEffectInBattle()
	{
		// Seeds ring 4 held with ring 1 equipped, plus neck 3, magic 2 and power 3 held, and skill
		// 2 at level 5.
		Play.Saved(csWords.RING_QUANT + 4, 1, csWords.RING0_EQUIPPED, 1, csWords.NECK_QUANT + 3, 1, csWords.MAGIC_QUANT + 2, 1,
			csWords.POWER_QUANT + 3, 1, csWords.LEVEL_SKILL + 2, 5);
		Play.Start("lobby");
		// Equipping ring 4 swaps the quantities: ring 4 goes from 1 to 0 and ring 1 from 0 to 1.
		// Ring 1 returns to the list, and the sheet shows atk 18.
		Play.Do("click csLobbyManager.SelectRing", "click csInventory.SelectItem 4");
		Assert.Equal("ring of muscle / atk +30%", Play.Shown("ItemExplain"));
		Assert.Equal(4, ObscuredPrefs.GetInt(csWords.RING0_EQUIPPED));
		Assert.Equal(0, ObscuredPrefs.GetInt(csWords.RING_QUANT + 4));
		Assert.Equal(1, ObscuredPrefs.GetInt(csWords.RING_QUANT + 1));
		Assert.Equal(new[] { "1:ring1" }, HeldItems());
		Assert.Equal("ring4", Sprite("Ring0Icon"));
		Assert.StartsWith("hp 150 / mp 150 / atk 18 ", Play.Shown("CharaInfo"));
		// Power slot 0 selects item 3 and then item 5. POWER0_EQUIPPED is expected to stay 3 while
		// the explanation shows item 5's text.
		Play.Do("click csLobbyManager.SelectNeck", "click csInventory.SelectItem 3", "click csLobbyManager.SelectSkill0", "click csInventory.SelectItem 2",
			"click csLobbyManager.SelectPower0", "click csInventory.SelectItem 3", "click csInventory.SelectItem 5");
		Assert.Equal(3, ObscuredPrefs.GetInt(csWords.POWER0_EQUIPPED));
		Assert.Equal("avoid rate 50%", Play.Shown("ItemExplain"));
		// In battle the player's stats show ATK 18 and MSP 200, and the skill and power buttons
		// show the equipped sprites.
		Play.Do("click csLobbyManager.BattleBtn", "wait 0.2");
		csStat stat = Play.Get<csPlayer>().statSc;
		Assert.Equal(18, stat.ATK);
		Assert.Equal(200, stat.MSP);
		Assert.Equal("skl2", Sprite("Skill0Btn"));
		Assert.Equal("pwr3", Sprite("PowerBtn"));
	}

	[Fact]
	public void TutorialStepsThroughToBattleAndIsNotShownAgain()
	{
		// NewSave leaves TUTORIAL unset, so the lobby starts the tutorial.
		Play.NewSave();
		Play.Start("lobby");
		// Each Act performs one tutorial step. After the first four, head level is 10.
		Play.Do("click csTutorial.Continue", "click csTutorial.Act", "click csTutorial.Act", "click csTutorial.Act", "click csTutorial.Act");
		Assert.Equal(10, ObscuredPrefs.GetInt(csWords.LEVEL_HEAD));
		Assert.Equal("How to Level up magic / magic ignores DEF of enemy", Play.Shown("Explanation"));
		Play.Do("click csTutorial.Continue");
		// The loop counts steps 7 to 15 by number. These steps equip magic 1 and bring skill 1 to
		// level 4.
		for(int i = 7; i <= 15; i++) Play.Do("click csTutorial.Act");
		Assert.Equal(1, ObscuredPrefs.GetInt(csWords.MAGIC0_EQUIPPED));
		Assert.Equal(4, ObscuredPrefs.GetInt(csWords.LEVEL_SKILL + 1));
		Play.Do("click csTutorial.Continue");
		for(int i = 16; i <= 21; i++) Play.Do("click csTutorial.Act");
		Assert.Equal(1, ObscuredPrefs.GetInt(csWords.POWER0_EQUIPPED));
		Assert.True(Host.Find("Strengthen").GetComponent<UIToggle>().value);
		// TUTORIAL stays false until the final Act, which sets it and loads battle. The next lobby
		// start has no Tutorial object and keeps head level 10.
		Play.Do("click csTutorial.Continue", "click csTutorial.Continue", "click csTutorial.Continue");
		Assert.False(ObscuredPrefs.GetBool("TUTORIAL"));
		Play.Do("click csTutorial.Act", "wait 0.2");
		Assert.True(ObscuredPrefs.GetBool("TUTORIAL"));
		Assert.Equal("battle", Application.loadedLevelName);
		Play.Start("lobby");
		Assert.Null(Host.Find("Tutorial"));
		Assert.Equal(10, ObscuredPrefs.GetInt(csWords.LEVEL_HEAD));
	}
}
