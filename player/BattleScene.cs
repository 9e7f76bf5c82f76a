// The battle scene: the knight, the managers, the object pools with their inactive templates,
// the pets and the interface, as the scene file lays them out.
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using static Build;

static partial class Scenes
{
	/// <summary>A knight's body with the part paths the scripts find.</summary>
	static GameObject Knight(string name, GameObject parent)
	{
		GameObject go = Go(name, parent);
		GameObject body = Go("Body", go);
		Go("aura", body, false);
		GameObject torso = Sprite("torso5", body).gameObject;
		Sprite("head6", torso);
		Sprite("leftArm2", torso);
		Go("rightHand", Sprite("rightArm8", torso).gameObject);
		Sprite("leftReg3", body);
		Sprite("rightReg4", body);
		return go;
	}

	static GameObject Template(string name, GameObject parent) { return Go(name, parent, false); }

	/// <summary>An effect that hides itself once its particles are spent.</summary>
	static GameObject Effect(string name, GameObject parent)
	{
		GameObject go = Template(name, parent);
		go.AddComponent<ParticleSystem>().duration = 0.5f;
		go.AddComponent<ParticleSystemRenderer>();
		go.AddComponent<csAutoDestructShuriken>();
		return go;
	}

	static csObjectPool.Pool Pool(GameObject template, int amount = 0)
	{
		return new csObjectPool.Pool { pooledObject = template, pooledAmount = amount };
	}
	static csObjectPool.Pool[] Pools(string name, GameObject parent, int count, System.Func<string, GameObject, GameObject> make)
	{
		csObjectPool.Pool[] pools = new csObjectPool.Pool[count];
		for(int i = 0; i < count; i++) pools[i] = Pool(make(name + i, parent));
		return pools;
	}

	static GameObject Enemy(string name, GameObject parent, bool boss)
	{
		GameObject go = Template(name, parent);
		go.transform.localEulerAngles = Vector3.up * 180f; // the prefabs face the knight
		go.AddComponent<csStat>();
		Animator ani = go.AddComponent<Animator>();
		ani.AddEvent("ATTACK", 0.3f, "Swing");
		ani.AddEvent("ATTACK", 0.6f, "OnEndAttackAnimation");
		csEnemy enemy = go.AddComponent<csEnemy>();
		enemy.isBoss = boss;
		enemy.bodySprites = new[] { Sprite("Sprite", Go("Body", go)) };
		New<tk2dClippedSprite>("HpBar", go);
		return go;
	}

	static GameObject Coin(string name, GameObject parent)
	{
		GameObject go = Template(name, parent);
		go.AddComponent<UISprite>();
		go.AddComponent<csCoin>().soundCode = name.EndsWith("0") ? 0 : 1;
		return go;
	}

	static GameObject Touchable(string name, GameObject parent, string tag)
	{
		GameObject go = Template(name, parent);
		go.tag = tag;
		go.AddComponent<Collider2D>();
		return go;
	}

	static GameObject Floor(string name, GameObject parent)
	{
		GameObject go = Template(name, parent);
		go.AddComponent<csFloor>();
		GameObject torch = Go("Torch", go);
		torch.tag = "Torch";
		At(torch, 0f, 0.5f);
		torch.AddComponent<Collider2D>();
		torch.AddComponent<csTorch>();
		GameObject window = Go("Window", go);
		At(window, 2f, 0.8f);
		window.AddComponent<MeshRenderer>();
		window.AddComponent<csWindow>();
		return go;
	}

	static void Battle()
	{
		Data();
		GameObject ui = Cameras();
		New<csInfo>("Info");
		Services();
		Music();
		New<csSocial>("Social").tex = new Texture2D();
		New<csTwitter>("Twitter");
		GameObject hud = Go("HUD", ui);
		hud.AddComponent<csHUDRoot>();
		New<csHUDManager>("HUDManager");

		GameObject gm = Go("GameManager");
		GameObject knight = Knight("Knight", null);
		knight.tag = "Player";
		At(knight, 3.14f, -0.64f, -1f);
		csStat stat = knight.AddComponent<csStat>();
		Set(stat, "regenHp", (ObscuredInt)1);
		Animator ani = knight.AddComponent<Animator>();
		ani.AddEvent("RUN", 0.2f, "FootStep");
		for(int i = 0; i < 3; i++)
		{
			ani.AddEvent("ATTACK" + i, 0.25f, "Swing");
			ani.AddEvent("ATTACK" + i, 0.25f, "Slash");
			ani.AddEvent("ATTACK" + i, 0.5f, "OnEndAttackAnimation");
		}
		ani.AddEvent("DEATH", 1f, "OnEndDyingAnimation");
		csPlayer player = knight.AddComponent<csPlayer>();
		player.bodySprites = knight.GetComponentsInChildren<tk2dSprite>();
		GameObject bars = Go("Bars", ui);
		player.hpSprite = New<UISprite>("HpBar", bars);
		player.spSprite = New<UISprite>("SpBar", bars);
		player.hpLbl = Label("Hp", bars);
		player.spLbl = Label("Sp", bars);

		csPet[] pets = new csPet[3];
		for(int i = 0; i < 3; i++)
		{
			GameObject pet = Go(i.ToString(), knight, false);
			pet.AddComponent<tk2dSpriteAnimator>();
			pets[i] = pet.AddComponent<csPet>();
		}

		Sfx(gm, 8);
		csScoreManager score = gm.AddComponent<csScoreManager>();
		csGameManager game = gm.AddComponent<csGameManager>();
		game.playerSc = player;
		game.pets = pets;
		GameObject top = Go("Top", ui);
		game.goldLbl = Label("Gold", top);
		game.gemLbl = Label("Gem", top);
		game.keyLbl = Label("Keys", top, "0");
		game.tapToStartLbl = Label("TapToStart", ui, "tap to start");
		game.infoLbl = Label("InfoMessage", top, "", false);
		game.awardLbl = Label("Award", top, "", false);
		game.awardSpr = New<UISprite>("AwardIcon", game.awardLbl.gameObject);
		score.scoreLbl = Label("Score", top, "0");
		game.rateBtn = Go("RateButton", ui, false);
		game.pauseBox = Go("PauseBox", ui, false);
		game.failBox = Go("FailBox", ui, false);
		Go("gem50", game.failBox);
		Go("Gem8", game.failBox);
		score.newGo = Go("NewRecord", game.failBox, false);
		score.curScoreLbl = Label("CurrentScore", game.failBox);
		score.bestScoreLbl = Label("BestScore", game.failBox);

		GameObject buttons = Go("Buttons", ui);
		csSkillManager skills = New<csSkillManager>("SkillManager");
		skills.skl0Spr = Sprite("Skill0Btn", buttons);
		skills.skl1Spr = Sprite("Skill1Btn", buttons);
		game.skill1Btn = skills.skl1Spr.gameObject;
		csGaugeManager gauge = New<csGaugeManager>("GaugeManager");
		gauge.skillGauge = New<UISprite>("Gauge", buttons);
		gauge.skillGauge.fillAmount = 0f;
		gauge.pwrSpr = Sprite("PowerBtn", buttons);
		gauge.tap = Go("PowerTap", buttons, false);
		csPotionManager potions = New<csPotionManager>("PotionManager");
		potions.numOfHPPotion = 3;
		potions.numOfSKPotion = 3;
		potions.hpPotionQLbl = Label("HpPotions", buttons, "3");
		potions.skPotionQLbl = Label("SpPotions", buttons, "3");
		potions.keyQLbl = game.keyLbl;

		New<csSpawnManager>("SpawnManager").waveLbl = Label("Wave", top);
		csObjectPool pool = New<csObjectPool>("ObjectPool");
		GameObject p = pool.gameObject;
		pool.enemyPool = Pool(Enemy("Enemy", p, false), 10);
		pool.bossPool = Pool(Enemy("Boss", p, true));
		GameObject damage = Template("Damage", p);
		damage.AddComponent<UILabel>();
		damage.AddComponent<csHUD>();
		pool.hudPool = Pool(damage);
		pool.floorPool = Pool(Floor("Floor", p));
		pool.soulPool = Pool(Effect("Soul", p));
		pool.skillPools = Pools("Skill", p, 5, Effect);
		pool.coinPools = Pools("Coin", p, 6, Coin);
		pool.slashPool = Pools("Slash", p, 3, Effect);
		pool.hitPool = Pools("Hit", p, 5, Effect);
		pool.barrelPool = Pools("Barrel", p, 2, (n, parent) => Touchable(n, parent, "Breakable"));
		pool.chestPool = Pools("Chest", p, 2, (n, parent) => Touchable(n, parent, "Openable"));
		pool.particlePool = Pools("Potion", p, 2, Effect);
		pool.torchCoinPool = Pools("TorchCoin", p, 7, Coin);
		pool.petSkillPool = Pools("PetSkill", p, 3, Effect);
		pool.itemPool = Pools("Item", p, 4, Effect);
	}
}
