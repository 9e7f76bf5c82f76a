// The scenes, built in code as the scene files would lay them out: each creates the objects the
// scripts look up and sets the fields they read. Missing art is left blank.
using System;
using System.Collections.Generic;
using UnityEngine;
using static Build;

static partial class Scenes
{
	public static void Register()
	{
		Engine.scenes = new List<KeyValuePair<string, Action>>
		{
			new KeyValuePair<string, Action>("splash", Splash),
			new KeyValuePair<string, Action>("lobby", Lobby),
			new KeyValuePair<string, Action>("load", Load),
			new KeyValuePair<string, Action>("battle", Battle),
			new KeyValuePair<string, Action>("0", Story),
			new KeyValuePair<string, Action>("1", Story),
			new KeyValuePair<string, Action>("2", Story),
			new KeyValuePair<string, Action>("-100", Story),
			new KeyValuePair<string, Action>("back", Back),
		};
	}

	/// <summary>csData, kept across loads, with csPush on a child; made only where none survives.</summary>
	static void Data()
	{
		if(UnityEngine.Object.FindObjectOfType<csData>()) return;
		GameObject go = Go("Data");
		go.AddComponent<csData>().maxLimitLevel = 250;
		New<csPush>("Push", go);
	}

	static GameObject Cameras()
	{
		GameObject cam = Go("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		GameObject root = Go("UI Root");
		root.AddComponent<UIRoot>();
		root.AddComponent<csUIRootModifier>();
		GameObject ui = Go("UICamera", root);
		ui.AddComponent<Camera>();
		ui.AddComponent<UICamera>();
		return root;
	}

	static void Music()
	{
		GameObject go = Go("Music");
		csMusic music = go.AddComponent<csMusic>();
		AudioSource[] sources = { New<AudioSource>("Bgm", go), New<AudioSource>("Jingle", go) };
		AudioClip[] bgms = Clips("bgm", 4, 30f);
		sources[0].clip = bgms[0];
		sources[0].loop = true;
		Set(music, "sources", sources);
		Set(music, "bgms", bgms);
	}

	static void Sfx(GameObject go, int channels)
	{
		csSoundManager sfx = go.AddComponent<csSoundManager>();
		sfx.channelCount = channels;
		sfx.clips = Clips("sfx", 26, 0.3f);
	}

	static void Services()
	{
		New<csGooglePlay>("GooglePlay");
		New<csGooglePlusButton>("PlusButton");
		New<csAdManager>("AdManager");
	}

	static void Splash()
	{
		Data();
		GameObject ui = Cameras();
		New<csApp42>("App42");
		GameObject go = Go("Splash", ui);
		csSplash splash = go.AddComponent<csSplash>();
		GameObject version = Go("Version", go, false);
		Go("Download", version);
		Set(splash, "version", version);
		Set(splash, "barSpr", New<UISprite>("Bar", go));
		Set(splash, "barLbl", Label("BarText", go));
	}

	static void Load()
	{
		Data();
		Cameras();
		New<csLoad>("Load");
	}

	static void Lobby()
	{
		Data();
		GameObject ui = Cameras();
		New<csInfo>("Info");
		Services();
		Music();
		New<csLink>("Link");
		New<csPay>("Pay");
		New<csApp42>("App42");
		New<csLicense>("License");

		GameObject lm = Go("LobbyManager");
		Sfx(lm, 4);
		csLobbyManager l = lm.AddComponent<csLobbyManager>();
		GameObject top = Go("Top", ui);
		l.goldLbl = Label("Gold", top);
		l.gemLbl = Label("Gem", top);
		l.waveLbl = Label("Wave", top);
		l.infoLbl = Label("InfoMessage", top, "", false);
		l.awardLbl = Label("Award", top, "", false);
		l.awardSpr = New<UISprite>("AwardIcon", l.awardLbl.gameObject);

		GameObject panel = Go("Equipment", ui);
		foreach(string tab in new[] { "Strengthen", "Inventory", "Infomation" }) New<UIToggle>(tab, panel);
		l.charaInfoLbl = Label("CharaInfo", panel);
		l.leftLvLbl = Label("LevelNow", panel);
		l.rightLvLbl = Label("LevelNext", panel);
		l.leftTextLbl = Label("EffectNow", panel);
		l.rightTextLbl = Label("EffectNext", panel);
		l.equipTapIconSpr = Sprite("EquipIcon", panel);
		l.equipTapIconTf = l.equipTapIconSpr.transform;
		l.inventoryIconSpr = Sprite("InventoryIcon", panel);
		l.headIconSpr = Sprite("HeadIcon", panel);
		l.torsoIconSpr = Sprite("TorsoIcon", panel);
		l.armIconSpr = Sprite("ArmIcon", panel);
		l.legIconSpr = Sprite("LegIcon", panel);
		l.swdIconSpr = Sprite("SwordIcon", panel);
		l.ring0IconSpr = Sprite("Ring0Icon", panel);
		l.neck0IconSpr = Sprite("Neck0Icon", panel);
		l.skl0IconSpr = Sprite("Skill0Icon", panel);
		l.pwr0IconSpr = Sprite("Power0Icon", panel);
		l.pwr1IconSpr = Sprite("Power1Icon", panel);
		l.sklSlot = Go("SkillSlot1", panel);
		l.nckSlot = Go("NeckSlot1", panel);
		l.rngSlot = Go("RingSlot1", panel);
		l.skl1IconSpr = Sprite("Skill1Icon", l.sklSlot);
		l.neck1IconSpr = Sprite("Neck1Icon", l.nckSlot);
		l.ring1IconSpr = Sprite("Ring1Icon", l.rngSlot);
		l.fakeSlots = new[] { Go("SkillSlot1Locked", panel), Go("NeckSlot1Locked", panel), Go("RingSlot1Locked", panel) };
		Inventory(panel);

		l.charaBox = Go("CharaBox", ui, false);
		l.settingBox = Go("SettingBox", ui, false);
		l.sfxSpr = New<UISprite>("SfxSpeaker", l.settingBox);
		l.mscSpr = New<UISprite>("MusicSpeaker", l.settingBox);
		l.sfxVolBarSpr = New<UISprite>("SfxVolume", l.settingBox);
		l.mscVolBarSpr = New<UISprite>("MusicVolume", l.settingBox);
		l.achieveBox = Go("AchieveBox", ui);
		At(l.achieveBox, 0f, 1000f);
		Go("QuitBox", ui, false);
		Go("Credit", ui, false);

		GameObject gems = Go("GemShop", ui);
		for(int i = 0; i < 6; i++) l.payLbls[i] = Label("Price" + i, Go(i.ToString(), gems));
		csShopManager shop = New<csShopManager>("GoldShop", ui);
		shop.gemGoldLbl0 = Label("GemGold0", shop.gameObject);
		shop.gemGoldLbl1 = Label("GemGold1", shop.gameObject);

		csPetManager pets = New<csPetManager>("Pets", ui);
		pets.explainLbl = Label("PetExplain", pets.gameObject);
		GameObject[] petBtns = { Go("0", pets.gameObject), Go("1", pets.gameObject), Go("2", pets.gameObject) };
		pets.pet0Lbl = Label("Pet0", petBtns[0]);
		pets.pet1Lbl = Label("Pet1", petBtns[1]);
		pets.pet2Lbl = Label("Pet2", petBtns[2]);
		pets.pet0PriceLbl = Label("Pet0Price", petBtns[0]);
		pets.pet1PriceLbl = Label("Pet1Price", petBtns[1]);
		pets.pet2PriceLbl = Label("Pet2Price", petBtns[2]);

		csCoupon coupon = New<csCoupon>("Coupon", ui);
		GameObject couponBox = Go("CouponBox", ui, false);
		coupon.mInput = New<UIInput>("CouponInput", couponBox);
		coupon.mInput.label = Label("CouponText", coupon.mInput.gameObject);

		csLobbyPool pool = New<csLobbyPool>("LobbyPool");
		pool.templatePool = new csLobbyPool.Pool[3];
		string[] templates = { "diamond", "coins", "token" };
		for(int i = 0; i < 3; i++) pool.templatePool[i] = new csLobbyPool.Pool { pooledObject = Go(templates[i], pool.gameObject, false) };

		Tutorial(ui);
	}

	static void Tutorial(GameObject ui)
	{
		csTutorial t = New<csTutorial>("Tutorial", ui);
		GameObject go = t.gameObject;
		t.toContinue = Go("ToContinue", go);
		t.battle = Go("TutorialBattle", go, false);
		t.left = Go("Left", go).transform;
		t.right = Go("Right", go).transform;
		t.actBtn = Go("ActButton", go, false).transform;
		t.explLbl = Label("Explanation", go);
		t.lbl0 = Label("Touchable", t.battle);
		t.lbl1 = Label("Torch", t.battle);
		t.lbl2 = Label("Barrel", t.battle);
		t.lbl3 = Label("Chest", t.battle);
	}

	static void Inventory(GameObject panel)
	{
		csInventory inventory = New<csInventory>("InventoryPanel", panel);
		inventory.explainLabel = Label("ItemExplain", inventory.gameObject);
		inventory.costLabel = Label("UpgradeCost", inventory.gameObject);
		inventory.items = new tk2dSprite[7];
		for(int i = 0; i < 7; i++)
		{
			inventory.items[i] = Sprite((i + 1).ToString(), inventory.gameObject);
			inventory.items[i].gameObject.SetActive(false);
		}
	}
}
