using UnityEngine;

/// <summary>
/// The lobby's equipment panel: the held items of the slot kind csLobbyManager.istate shows, the
/// explanation of the chosen one, and the gold cost of the next level of a part or magic.
/// </summary>
public class csInventory : MonoBehaviour {
	static csInventory inst;
	public static csInventory Inst{
		get{
			return inst;
		}
	}
	public UILabel explainLabel;
	public UILabel costLabel;
	// The item slots, named by item id from 1.
	public tk2dSprite[] items;

	void Awake(){
		inst = this;
	}

	public void InitInventory(){
		for(int i = 0; i < items.Length; i++){
			items[i].gameObject.SetActive(false);
		}
		explainLabel.text = string.Empty;
	}

	/// <summary>
	/// Gold for the step from lvl to lvl + 1; the panel shows it and Upgrade charges it.
	/// </summary>
	public int UpgradeCost(int lvl){
		return (lvl + 1) * 100;
	}
	public void UpgradeCostUpdate(int lvl){
		costLabel.text = UpgradeCost(lvl).ToString();
	}

	public void ShowItemInTheInventory(){
		string quant = QuantKey();
		if(quant == null) return;
		for(int id = 1; id <= csData.Inst.GetNumberOfItem() && id <= items.Length; id++){
			bool held = csData.Inst.GetInt(quant + id) > 0;
			items[id - 1].gameObject.SetActive(held);
			items[id - 1].SetSprite(SpritePrefix() + id);
		}
	}

	/// <summary>
	/// The level of what the panel shows: a part's level, or the level of the magic in the slot.
	/// Rings, necklaces, powers and an empty magic slot give 0.
	/// </summary>
	public int GetEquipmentLevel(){
		string key = LevelKey();
		return key == null ? 0 : csData.Inst.GetInt(key);
	}

	/// <summary>
	/// An item button: explains the item and equips it in the slot; the item it replaces goes
	/// back into the inventory.
	/// </summary>
	public void SelectItem(GameObject go){
		int id = int.Parse(go.name);
		string quant = QuantKey();
		if(quant == null || csData.Inst.GetInt(quant + id) < 1) return;
		int old = csData.Inst.GetInt(EquipKey());
		csData.Inst.Set(quant + id, csData.Inst.GetInt(quant + id) - 1);
		if(old != 0){
			csData.Inst.Set(quant + old, csData.Inst.GetInt(quant + old) + 1);
		}
		csData.Inst.Set(EquipKey(), id);
		Reselect();
		explainLabel.text = Explication(id);
		csLobbyManager.Inst.DisplayCharaInfo();
	}

	/// <summary>
	/// The upgrade button: the next level of the part or magic for its shown cost. Torso, arms
	/// and legs stop at the head's level, everything at maxLimitLevel.
	/// </summary>
	public void Upgrade(){
		string key = LevelKey();
		if(key == null) return;
		int lvl = csData.Inst.GetInt(key);
		int cost = UpgradeCost(lvl);
		csLobbyManager.ITEM_STATE state = csLobbyManager.Inst.istate;
		bool underHead = state == csLobbyManager.ITEM_STATE.TORSO || state == csLobbyManager.ITEM_STATE.ARM || state == csLobbyManager.ITEM_STATE.LEG;
		if(lvl >= csData.Inst.maxLimitLevel){
			csLobbyManager.Inst.ShowInfoMessege(csInfo.Inst.GetWarnLevelLetter());
			return;
		}
		if(underHead && lvl >= csData.Inst.GetInt(csWords.LEVEL_HEAD)){
			csLobbyManager.Inst.ShowInfoMessege(csInfo.Inst.GetMaxHeadLevelLetter());
			return;
		}
		if(csData.Inst.gold < cost){
			csLobbyManager.Inst.ShowInfoMessege(csInfo.Inst.GetWarnGoldLetter());
			return;
		}
		csData.Inst.gold -= cost;
		csData.Inst.Set(csWords.GOLD, (float)csData.Inst.gold);
		csData.Inst.Set(key, lvl + 1);
		csLobbyManager.Inst.GoldUpdate();
		Reselect();
		csLobbyManager.Inst.DisplayCharaInfo();
	}

	void Reselect(){
		switch(csLobbyManager.Inst.istate){
		case csLobbyManager.ITEM_STATE.HEAD: csLobbyManager.Inst.SelectHead(); break;
		case csLobbyManager.ITEM_STATE.TORSO: csLobbyManager.Inst.SelectTorso(); break;
		case csLobbyManager.ITEM_STATE.ARM: csLobbyManager.Inst.SelectArm(); break;
		case csLobbyManager.ITEM_STATE.LEG: csLobbyManager.Inst.SelectLeg(); break;
		case csLobbyManager.ITEM_STATE.SWORD: csLobbyManager.Inst.SelectSword(); break;
		case csLobbyManager.ITEM_STATE.RING0: csLobbyManager.Inst.SelectRing(); break;
		case csLobbyManager.ITEM_STATE.RING1: csLobbyManager.Inst.SelectRing1(); break;
		case csLobbyManager.ITEM_STATE.NECK0: csLobbyManager.Inst.SelectNeck(); break;
		case csLobbyManager.ITEM_STATE.NECK1: csLobbyManager.Inst.SelectNeck1(); break;
		case csLobbyManager.ITEM_STATE.MAGIC0: csLobbyManager.Inst.SelectSkill0(); break;
		case csLobbyManager.ITEM_STATE.MAGIC1: csLobbyManager.Inst.SelectSkill1(); break;
		case csLobbyManager.ITEM_STATE.POWER0: csLobbyManager.Inst.SelectPower0(); break;
		case csLobbyManager.ITEM_STATE.POWER1: csLobbyManager.Inst.SelectPower1(); break;
		}
	}

	string LevelKey(){
		switch(csLobbyManager.Inst.istate){
		case csLobbyManager.ITEM_STATE.HEAD: return csWords.LEVEL_HEAD;
		case csLobbyManager.ITEM_STATE.TORSO: return csWords.LEVEL_TORSO;
		case csLobbyManager.ITEM_STATE.ARM: return csWords.LEVEL_ARM;
		case csLobbyManager.ITEM_STATE.LEG: return csWords.LEVEL_LEG;
		case csLobbyManager.ITEM_STATE.SWORD: return csWords.LEVEL_SWORD;
		case csLobbyManager.ITEM_STATE.MAGIC0:
		case csLobbyManager.ITEM_STATE.MAGIC1:
			int magic = csData.Inst.GetInt(EquipKey());
			return magic == 0 ? null : csWords.LEVEL_SKILL + magic;
		default: return null;
		}
	}

	string EquipKey(){
		switch(csLobbyManager.Inst.istate){
		case csLobbyManager.ITEM_STATE.RING0: return csWords.RING0_EQUIPPED;
		case csLobbyManager.ITEM_STATE.RING1: return csWords.RING1_EQUIPPED;
		case csLobbyManager.ITEM_STATE.NECK0: return csWords.NECK0_EQUIPPED;
		case csLobbyManager.ITEM_STATE.NECK1: return csWords.NECK1_EQUIPPED;
		case csLobbyManager.ITEM_STATE.MAGIC0: return csWords.MAGIC0_EQUIPPED;
		case csLobbyManager.ITEM_STATE.MAGIC1: return csWords.MAGIC1_EQUIPPED;
		case csLobbyManager.ITEM_STATE.POWER0: return csWords.POWER0_EQUIPPED;
		case csLobbyManager.ITEM_STATE.POWER1: return csWords.POWER1_EQUIPPED;
		default: return null;
		}
	}

	string QuantKey(){
		switch(SpritePrefix()){
		case "ring": return csWords.RING_QUANT;
		case "neck": return csWords.NECK_QUANT;
		case "skl": return csWords.MAGIC_QUANT;
		case "pwr": return csWords.POWER_QUANT;
		default: return null;
		}
	}

	string SpritePrefix(){
		switch(csLobbyManager.Inst.istate){
		case csLobbyManager.ITEM_STATE.RING0:
		case csLobbyManager.ITEM_STATE.RING1: return "ring";
		case csLobbyManager.ITEM_STATE.NECK0:
		case csLobbyManager.ITEM_STATE.NECK1: return "neck";
		case csLobbyManager.ITEM_STATE.MAGIC0:
		case csLobbyManager.ITEM_STATE.MAGIC1: return "skl";
		case csLobbyManager.ITEM_STATE.POWER0:
		case csLobbyManager.ITEM_STATE.POWER1: return "pwr";
		default: return null;
		}
	}

	string Explication(int id){
		switch(SpritePrefix()){
		case "ring": return csInfo.Inst.GetRingExplication(id);
		case "neck": return csInfo.Inst.GetNeckExplication(id);
		case "skl": return csInfo.Inst.GetMagicExplication(id);
		default: return csInfo.Inst.GetBerserkerExplication(id);
		}
	}
}
