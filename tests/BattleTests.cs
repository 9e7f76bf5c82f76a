/*
 * Each test seeds saved progress with Play.Saved, given key and value pairs or none, then loads
 * the battle scene with Play.Start and drives it through Play.Do commands such as click on a named
 * handler, tap at screen coordinates and wait for seconds. The checks read game state directly,
 * the text shown on named labels through Play.Shown, values saved in ObscuredPrefs, and lines the
 * game writes to Play.Out. The runs depend on each other only through the static game state that
 * Play.Start and Play.Saved set up again at the start of each test or loop pass.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class BattleTests
{
	/// <summary>
	/// Matches by name prefix, so "Barrel" finds every clone and variant whose name starts with it;
	/// objects that are inactive themselves or under an inactive parent are left out.
	/// </summary>
	static GameObject[] Active(string name)
	{
		return Engine.Objects.Where(go => go.name.StartsWith(name) && go.activeInHierarchy).ToArray();
	}
	/// <summary>
	/// Taps at the object's world x and y, so the test relies on the host reading tap coordinates
	/// in the same units as transform positions.
	/// </summary>
	static void Tap(GameObject go)
	{
		Vector3 p = go.transform.position;
		Play.Do("tap " + p.x + " " + p.y);
	}
	/// <summary>
	/// Looked up again on every access, so after a retry it gives the newly built player, which the
	/// pause test checks with NotSame.
	/// </summary>
	static csPlayer Knight { get { return Play.Get<csPlayer>(); } }
	/// <summary>A knight with upgraded parts, who holds out against whole waves.</summary>
	static void Upgraded() { Play.Saved(csWords.LEVEL_TORSO, 10, csWords.LEVEL_LEG, 10, csWords.LEVEL_ARM, 5); }

	[Fact]
	public void TapToStartRunsThroughWavesOfCombatAndSavesProgress()
	{
		Upgraded();
		Play.Start("battle");
		float x = Knight.transform.position.x;
		Play.Do("click csGameManager.TapToStart");
		// Max HP grows by TorsoHpAmt per torso level; Upgraded saves torso level 10, hence the
		// factor 10 on top of BasicHP.
		Assert.Equal(csData.Inst.BasicHP + 10 * csData.Inst.TorsoHpAmt, Knight.statSc.MHP);
		Assert.False(Host.Find("TapToStart").activeSelf);
		Assert.Equal(10, csGameManager.Inst.enemyList.size);
		Assert.Equal("1 wave", Play.Shown("Wave"));
		// Forty-five seconds is long enough for the knight to advance, for new floor pieces to
		// appear, and for the first wave to be cleared, as the following checks expect.
		Play.Do("wait 45");
		Assert.True(Knight.transform.position.x > x + 5f);
		Assert.NotEmpty(Active("Floor(Clone)"));
		Assert.True(csSpawnManager.Inst.wave >= 2);
		Assert.Contains(Play.Out, l => l.StartsWith("Damage(Clone): critical "));
		Assert.Contains(Play.Out, l => l == "Damage(Clone): miss");
		Assert.True(ObscuredPrefs.GetInt(csWords.KILL) >= 10);
		Assert.True(ObscuredPrefs.GetFloat(csWords.GOLD) > 0);
		Assert.Equal(csGameManager.Inst.scoreSc.GetScore().ToString(), Play.Shown("Score"));
		Assert.NotEqual("0", Play.Shown("Gold"));
	}

	[Fact]
	public void EnemiesWalkAtTheKnightAndHisHitsPushThemBack()
	{
		// No pairs: a save with no upgrades, pets or skills.
		Play.Saved();
		Play.Start("battle");
		Play.Do("click csGameManager.TapToStart");
		csEnemy enemy = csGameManager.Inst.enemyList[0];
		float x = enemy.chTf.position.x;
		Play.Do("wait 1.5");
		Assert.True(enemy.chTf.position.x < x);
		bool pushed = false;
		// Steps through up to 1.5 seconds in 0.01-second slices, snapshotting every enemy's x
		// first, and stops at the first slice where the knight did not move forward while some
		// enemy moved back to a larger x; ContainsKey skips enemies that appeared during the
		// slice.
		for(int i = 0; i < 150 && !pushed; i++)
		{
			float knight = Knight.chTf.position.x;
			var before = csGameManager.Inst.enemyList.ToDictionary(e => e, e => e.chTf.position.x);
			Play.Do("wait 0.01");
			pushed = Knight.chTf.position.x <= knight && csGameManager.Inst.enemyList.Any(e => before.ContainsKey(e) && e.chTf.position.x > before[e]);
		}
		Assert.True(pushed);
	}

	[Fact]
	public void TheLastWaveOfAStageBringsTheBoss()
	{
		// The run starts at the wave after the saved one, as in the death test, where a saved 300
		// reports startWave=301; here that is wave 25, which brings ten enemies plus the boss, so
		// 11.
		Play.Saved(csWords.WAVE, 24);
		Play.Start("battle");
		Play.Do("click csGameManager.TapToStart");
		Assert.Equal(11, csGameManager.Inst.enemyList.size);
		csEnemy boss = csGameManager.Inst.enemyList.First(e => e.isBoss);
		Assert.Equal(30, boss.id);
		Assert.Equal(270, boss.statSc.MHP);
		Assert.Equal("bgm1", Host.Find("Jingle").GetComponent<AudioSource>().clip.name);
	}

	[Fact]
	public void TapsBreakBarrelsOpenChestsWithKeysAndShakeTorches()
	{
		Upgraded();
		Play.Start("battle");
		Play.Do("click csGameManager.TapToStart");
		Tap(Active("Chest")[0]);
		Assert.Equal("Not enough key", Play.Shown("InfoMessage"));
		// Breaks barrels until a key drops, spawning more when none are left; every tapped barrel
		// must go inactive at once.
		while(Play.Shown("Keys") == "0")
		{
			GameObject[] barrels = Active("Barrel");
			if(barrels.Length == 0) { csSpawnManager.Inst.Spawn(); continue; }
			Tap(barrels[0]);
			Assert.False(barrels[0].activeSelf);
		}
		Assert.True(csGameManager.Inst.acquiredGold > 0);
		Assert.NotEmpty(Active("Coin"));
		// The key is spent, so Keys returns to "0", and the chest adds one potion: a fresh save
		// starts with three of each, as the potion test shows, so one count reaches "4".
		Tap(Active("Chest")[0]);
		Assert.Equal("0", Play.Shown("Keys"));
		Assert.True(Play.Shown("HpPotions") == "4" || Play.Shown("SpPotions") == "4");

		Play.Do("wait 60");
		// Only a torch standing on a floor clone counts, not one placed elsewhere in the scene.
		GameObject torch = Active("Torch").First(t => t.transform.parent.name == "Floor(Clone)");
		long gold = csGameManager.Inst.acquiredGold;
		Tap(torch);
		long first = csGameManager.Inst.acquiredGold;
		Tap(torch);
		long second = csGameManager.Inst.acquiredGold;
		Tap(torch);
		// The first two taps each pay gold and the third pays nothing, which the counters
		// firstTorch and secondTorch, at 1 each, also record.
		Assert.True(first > gold && second > first);
		Assert.Equal(second, csGameManager.Inst.acquiredGold);
		Assert.Equal(1, csGameManager.Inst.firstTorch);
		Assert.Equal(1, csGameManager.Inst.secondTorch);
	}

	[Fact]
	public void PotionsHealAndCountDownUntilNoneAreLeft()
	{
		Play.Saved();
		Play.Start("battle");
		Knight.statSc.CHP = 60;
		Knight.statSc.CSP = 10;
		Play.Do("click csPotionManager.UseHPPotion", "click csPotionManager.UseSPPotion");
		// An HP potion heals a flat 32, taking 60 to 92; an SP potion restores about 47 to 48,
		// taking 10 into the range 57 to 58.
		Assert.Equal(60 + 32, Knight.statSc.CHP);
		Assert.InRange(Knight.statSc.CSP, 57f, 58f);
		Assert.Equal("2", Play.Shown("HpPotions"));
		Assert.Equal("2", Play.Shown("SpPotions"));
		// Two HP potions are left, so the third click finds none and the count stays at 0 rather
		// than going below it.
		Play.Do("click csPotionManager.UseHPPotion", "click csPotionManager.UseHPPotion", "click csPotionManager.UseHPPotion");
		Assert.Equal("0", Play.Shown("HpPotions"));
		Assert.Equal(0, (int)csPotionManager.Inst.numOfHPPotion);
		Knight.Damage(100000f, false);
		// A dead knight cannot drink, so the SP count stays at "2".
		Play.Do("click csPotionManager.UseSPPotion");
		Assert.Equal("2", Play.Shown("SpPotions"));
	}

	[Fact]
	public void MagicSkillsCostFiftySpAndWarnBelowIt()
	{
		// Each pass saves again and reloads the scene with the given magic skill in slot 1 at
		// level 10; skills 1 to 5 spawn the object named after the skill number minus one, while
		// skill 6 turns on power time instead.
		for(int skill = 1; skill <= 6; skill++)
		{
			Play.Saved(csWords.MAGIC0_EQUIPPED, 1, csWords.MAGIC1_EQUIPPED, skill, csWords.LEVEL_SKILL + skill, 10, csWords.POWER0_EQUIPPED, 1);
			Play.Start("battle");
			Play.Do("click csGameManager.TapToStart", "click csSkillManager.Skill1Btn");
			Assert.InRange(Knight.statSc.CSP, 100f, 101f);
			Play.Do("wait 0.6");
			if(skill == 6) Assert.True(csGaugeManager.Inst.IsPowerTime);
			else Assert.Contains(Engine.Objects, go => go.name == "Skill" + (skill - 1) + "(Clone)");
			if(skill == 1 || skill == 2 || skill == 5) Assert.True(csData.Inst.kill > 0);
			if(skill == 3) Assert.Contains(csGameManager.Inst.enemyList.ToArray(), e => !e.canMove);
		}
		// The scene left by the last pass has magic 1 in slot 0; the secondSkill count of 1 is the
		// slot-1 cast, and firstSkill counts only the two slot-0 casts that went through before SP
		// ran short on the third.
		Play.Do("click csSkillManager.Skill0Btn", "click csSkillManager.Skill0Btn", "click csSkillManager.Skill0Btn");
		Assert.Equal("Not enough mp", Play.Shown("InfoMessage"));
		Assert.Equal(1, csGameManager.Inst.secondSkill);
		Assert.Equal(2, csGameManager.Inst.firstSkill);
	}

	[Fact]
	public void BerserkerGaugeFillsOnSwingsAndThePowerWearsOff()
	{
		Play.Saved(csWords.POWER0_EQUIPPED, 1, csWords.MAGIC0_EQUIPPED, 6, csWords.LEVEL_SKILL + 6, 10);
		Play.Start("battle");
		UISprite gauge = Host.Find("Gauge").GetComponent<UISprite>();
		Play.Do("click csGameManager.TapToStart", "wait 12");
		Assert.True(gauge.fillAmount > 0f);
		Assert.False(csGaugeManager.Inst.IsPowerTime);
		Play.Do("click csSkillManager.Skill0Btn");
		Assert.True(Host.Find("PowerTap").activeSelf);
		Play.Do("click csGaugeManager.PowerPower");
		Assert.True(Host.Find("aura").activeSelf);
		// The critical-rate multiplier is 1 plus skill level 10 times GetMagicPower(6) percent;
		// for example, a power of 5 would give 1.5 and a rate of 0.75.
		float factor = 10 * csData.Inst.GetMagicPower(6) * 0.01f + 1f;
		Assert.Equal(0.5f * factor, Knight.statSc.CriRate, 4);
		Play.Do("wait 11");
		Assert.False(Host.Find("aura").activeSelf);
		Assert.False(csGaugeManager.Inst.IsPowerTime);
		// With a fresh save the base critical rate is 0, so it returns to exactly 0 when the power
		// ends.
		Assert.Equal(0f, Knight.statSc.CriRate, 4);
		Assert.False(Knight.statSc.ForceToberserker);

		// Berserker mode cast on a full gauge that waits for the tap.
		while(!csGaugeManager.Inst.IsPowerTime) csGaugeManager.Inst.PlusSkillTime();
		Play.Do("click csSkillManager.Skill0Btn", "click csGaugeManager.PowerPower");
		Assert.True(Host.Find("aura").activeSelf);
	}

	[Fact]
	public void OwnedPetsRunWithTheKnightAndAttack()
	{
		// Only pet 2 is saved as owned; pet 0 is active as well, and pet 1 is not.
		Play.Saved(csWords.PET + 2, true);
		Play.Start("battle");
		Assert.True(Host.Find("0").activeSelf);
		Assert.False(Host.Find("1").activeSelf);
		Assert.True(Host.Find("2").activeSelf);
		Play.Do("click csGameManager.TapToStart");
		Assert.Equal("2_run", Host.Find("2").GetComponent<tk2dSpriteAnimator>().clip);
		Play.Do("wait 45");
		Assert.Contains(Engine.Objects, go => go.name == "PetSkill2(Clone)");
		csGameManager.Inst.MakePetDie();
		Assert.Equal("0_dth", Host.Find("0").GetComponent<tk2dSpriteAnimator>().clip);
	}

	[Fact]
	public void DeathSavesProgressShowsTheScoreAndOpensTheFailBox()
	{
		// A saved wave of 300 makes the enemies strong enough to kill the knight within 15
		// seconds; with no earlier best score saved, this run's score becomes the new record.
		Play.Saved(csWords.WAVE, 300, csWords.NECK_QUANT + 2, 1, csWords.GOLD, 5);
		Play.Start("battle");
		Play.Do("click csGameManager.TapToStart", "wait 1");
		Tap(Active("Barrel")[0]);
		Play.Do("wait 15");
		Assert.Equal(csUnit.UNITSTATE.DEATH, Knight.uState);
		Assert.True(Host.Find("FailBox").activeSelf);
		Assert.True(Host.Find("NewRecord").activeSelf);
		int score = csGameManager.Inst.scoreSc.GetScore();
		Assert.Equal(score.ToString(), Play.Shown("CurrentScore"));
		Assert.Equal(score.ToString(), Play.Shown("BestScore"));
		Assert.Equal(score, ObscuredPrefs.GetInt(csWords.HIGHEST));
		Assert.Contains("score submitted: " + score, Play.Out);
		Assert.Equal(300, ObscuredPrefs.GetInt(csWords.WAVE));
		Assert.Equal(1, ObscuredPrefs.GetInt(csWords.BOX));
		Assert.True(ObscuredPrefs.GetFloat(csWords.GOLD) > 5);
		Assert.Contains(Play.Out, l => l.StartsWith("analytics: gameOver startWave=301"));
	}

	[Fact]
	public void PauseResumeRetryAndMainMenu()
	{
		Play.Saved();
		Play.Start("battle");
		Play.Do("click csGameManager.TapToStart", "wait 1", "click csGameManager.PauseBtn");
		float x = Knight.transform.position.x;
		Play.Do("wait 2");
		// While paused, two seconds of waiting leave the knight exactly where he was.
		Assert.Equal(x, Knight.transform.position.x);
		Assert.True(Host.Find("PauseBox").activeSelf);
		Play.Do("click csGameManager.ResumeBtn", "wait 1");
		Assert.True(Knight.transform.position.x > x);
		csPlayer before = Knight;
		Play.Do("click csGameManager.PauseBtn", "click csGameManager.RetryBtn", "click csGameManager.TapToStart");
		x = Knight.transform.position.x;
		Play.Do("wait 1");
		Assert.Equal("battle", Application.loadedLevelName);
		Assert.NotSame(before, Knight);
		Assert.Equal("1 wave", Play.Shown("Wave"));
		Assert.True(Knight.transform.position.x > x);
		Play.Do("click csGameManager.MainBtn", "wait 0.2");
		Assert.Equal("lobby", Application.loadedLevelName);

		Play.Saved();
		Play.Start("battle");
		// With this flag set, the main-menu button loads the level named "-100" instead of the
		// lobby and clears the flag.
		csData.Inst.itemEvent = true;
		Play.Do("click csGameManager.MainBtn", "wait 0.2");
		Assert.Equal("-100", Application.loadedLevelName);
		Assert.False(csData.Inst.itemEvent);
	}
}
