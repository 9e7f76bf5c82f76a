/*
 * Runs the pet shop for three pets with ids 0 to 2, each paid for in gems. A pet is first adopted
 * at a fixed price, and after that the same button raises its level at a cost that grows linearly
 * with the level. Ownership and levels are read from and written to csData under keys made by
 * appending the id to csWords.PET and csWords.PET_LEVEL. The gem balance is kept in
 * csData.Inst.gem and also saved under csWords.GEM. Start fills the labels, GemBtn sends a press
 * to Buy or LevelUp, and Select shows the chosen pet's description in English or Korean.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class csPetManager : MonoBehaviour {
	public UILabel explainLbl;
	public UILabel pet0Lbl, pet1Lbl, pet2Lbl;
	public UILabel pet0PriceLbl, pet1PriceLbl, pet2PriceLbl;
	private int maxLevel;

	/// <summary>
	/// Base level-up cost at stored level 0.
	/// </summary>
	private ObscuredInt pet0LvlPrice = 10, pet1LvlPrice = 10, pet2LvlPrice = 10;
	/// <summary>
	/// Cost added for every level already reached, so pet 1 at level 3 costs 10 + 3 * 11 = 43 gems
	/// to raise to level 4.
	/// </summary>
	private ObscuredInt pet0LvlIncrease = 7, pet1LvlIncrease = 11, pet2LvlIncrease = 17;
	/// <summary>
	/// One-time adoption prices, charged by Buy before the pet is marked as owned.
	/// </summary>
	private ObscuredInt pet0Price = 400, pet1Price = 550, pet2Price = 800;

	void Start () {
		DiplayPet();
	}
	

	/// <summary>
	/// Reads the pet's saved level on every call, so the result always reflects the most recent Set
	/// of PET_LEVEL. For example, pet 2 at level 4 gives 10 + 4 * 17 = 78.
	/// </summary>
	private int LevelPrice(int id){
		int currentLvl = csData.Inst.GetInt(csWords.PET_LEVEL + id);
		switch(id){
		case 0 : return pet0LvlPrice + (currentLvl * pet0LvlIncrease);
		case 1 : return pet1LvlPrice + (currentLvl * pet1LvlIncrease);
		case 2 : return pet2LvlPrice + (currentLvl * pet2LvlIncrease);
		}
		
		// Reached only for ids other than 0, 1 and 2. Every call in this class passes a literal 0,
		// 1 or 2.
		return int.MaxValue;
	}
	/// <summary>
	/// For each pet, an owned flag selects the level-up caption with the current LevelPrice, and no
	/// flag selects the adopt caption with the fixed price. It runs only from Start, so Buy and
	/// LevelUp must update these labels themselves afterwards.
	/// </summary>
	private void DiplayPet(){
		if(csData.Inst.GetBool(csWords.PET + 0)){
			pet0Lbl.text = Linguist.Inst.currentLanguage == LanguageUID.ENGLISH ?
				"blue cat\r\nlevel up" : "파란 고양이\r\n레벨업" ;
			pet0PriceLbl.text = this.LevelPrice(0).ToString();
		}
		else{
			pet0Lbl.text = Linguist.Inst.currentLanguage == LanguageUID.ENGLISH ? 
				"blue cat\r\nadobt cat" : "파란 고양이\r\n고양이 입양하기" ;
			pet0PriceLbl.text = this.pet0Price.ToString();
		}
		
		if(csData.Inst.GetBool(csWords.PET + 1)){
			pet1Lbl.text = Linguist.Inst.currentLanguage == LanguageUID.ENGLISH ? 
				"black cat\r\nlevel up" : "검은 고양이\r\n레벨업" ;
			pet1PriceLbl.text = this.LevelPrice(1).ToString();
		}
		else{
			pet1Lbl.text = Linguist.Inst.currentLanguage == LanguageUID.ENGLISH ? 
				"black cat\r\nadobt cat" : "검은 고양이\r\n고양이 입양하기" ;
			pet1PriceLbl.text = this.pet1Price.ToString();
		}
		
		if(csData.Inst.GetBool(csWords.PET + 2)){
			pet2Lbl.text = Linguist.Inst.currentLanguage == LanguageUID.ENGLISH ? 
				"yellow cat\r\nlevel up" : "노란 고양이\r\n레벨업" ;
			pet2PriceLbl.text = this.LevelPrice(2).ToString();
		}
		else{
			pet2Lbl.text = Linguist.Inst.currentLanguage == LanguageUID.ENGLISH ? 
				"yellow cat\r\nadobt cat" : "노란 고양이\r\n고양이 입양하기" ;
			pet2PriceLbl.text = this.pet2Price.ToString();
		}


	}

	/// <summary>
	/// Builds three lines of text: the level, the trigger chance scaled from a fraction to a
	/// percent, and the attack share, which is the level plus the pet's base power. For example,
	/// level 3 with a Pet1Pwr of 5 shows 8 percent.
	/// </summary>
	private string GetExplain(int id, int lvl){
		switch(id){
		case 0 : return 
				Linguist.Inst.currentLanguage == LanguageUID.ENGLISH ? "lv " + lvl + "       [FE2E2E]lv +1 -> atk +1%[-]\r\n" 
				+ (csData.Inst.Pet0Chance*100f) + "% chance to breathe fire when player attack\r\n"
				+ "[FE2E2E]atk[-] " + (lvl + csData.Inst.Pet0Pwr) + " % of atk of player" 
				: "레벨 " + lvl + "       [FE2E2E]레벨 +1 -> 공격력 +1%[-]\r\n" 
				+ "용사 공격시 " + (csData.Inst.Pet0Chance*100f) + "% 확률로 화염을 뿜는다\r\n"
				+ "[FE2E2E]공격력[-] 용사 공격력의 " + (lvl + csData.Inst.Pet0Pwr) + "%" ;
		case 1 : return 
				Linguist.Inst.currentLanguage == LanguageUID.ENGLISH ? "lv " + lvl + "       [FE2E2E]lv +1 -> atk +1%[-]\r\n" 
				+ (csData.Inst.Pet1Chance*100f) + "% chance to breathe acid when player attack\r\n"
				+ "[FE2E2E]atk[-] " + (lvl + csData.Inst.Pet1Pwr) + " % of atk of player" 
				: "레벨 " + lvl + "       [FE2E2E]레벨 +1 -> 공격력 +1%[-]\r\n" 
				+ "용사 공격시 " + (csData.Inst.Pet1Chance*100f) + "% 확률로 독을 뿜는다\r\n"
				+ "[FE2E2E]공격력[-] 용사 공격력의 " + (lvl + csData.Inst.Pet1Pwr) + "%" ;
		case 2 : return 
				Linguist.Inst.currentLanguage == LanguageUID.ENGLISH ? "lv " + lvl + "       [FE2E2E]lv +1 -> atk +1%[-]\r\n" 
				+ (csData.Inst.Pet2Chance*100f) + "% chance to scratch all the enemy when player attack\r\n"
				+ "[FE2E2E]atk[-] " + (lvl + csData.Inst.Pet2Pwr) + " % of atk of player" 
				: "레벨 " + lvl + "       [FE2E2E]레벨 +1 -> 공격력 +1%[-]\r\n" 
				+ "용사 공격시 " + (csData.Inst.Pet2Chance*100f) + "% 확률로 모든 적을 할퀸다\r\n"
				+ "[FE2E2E]공격력[-] 용사 공격력의 " + (lvl + csData.Inst.Pet2Pwr) + "%" ;
		}

		// An unknown id blanks the description label.
		return string.Empty;
	}

	/// <summary>
	/// The button's GameObject name must be a plain integer, because int.Parse throws on anything
	/// else.
	/// </summary>
	public void Select(GameObject go){
		int id = int.Parse(go.name);
		
		int currentLvl = csData.Inst.GetInt(csWords.PET_LEVEL + id);

		explainLbl.text = GetExplain(id, currentLvl);
	}
	/// <summary>
	/// If gems are short, a warning is shown and the method returns before anything is charged,
	/// saved or relabelled.
	/// </summary>
	private void LevelUp(int id){
		int currentLvl = csData.Inst.GetInt(csWords.PET_LEVEL + id);
		
		switch(id){
		case 0 : if(csData.Inst.gem < LevelPrice(0)) {csLobbyManager.Inst.ShowInfoMessege(csInfo.Inst.GetWarnGemLetter()); return;}
			// LevelPrice is evaluated again here, but the stored level has not changed yet, so it
			// charges the same amount that passed the check.
			csData.Inst.gem -= LevelPrice(0); 
			csLobbyManager.Inst.GemUpdate();
			csData.Inst.Set(csWords.GEM, csData.Inst.gem);

			currentLvl +=1; 
			csData.Inst.Set(csWords.PET_LEVEL+id, currentLvl);  
			// The new level is already saved, so this label shows the next step's cost. Raising
			// pet 0 from level 2 charges 24, and the label then reads 31.
			pet0PriceLbl.text = LevelPrice(0).ToString();
			break;
		case 1 : if(csData.Inst.gem < LevelPrice(1)) {csLobbyManager.Inst.ShowInfoMessege(csInfo.Inst.GetWarnGemLetter()); return;}
			csData.Inst.gem -= LevelPrice(1); 
			csLobbyManager.Inst.GemUpdate();
			csData.Inst.Set(csWords.GEM, csData.Inst.gem);

			currentLvl += 1; 
			csData.Inst.Set(csWords.PET_LEVEL+id, currentLvl);  
			pet1PriceLbl.text = LevelPrice(1).ToString();
			break;
		case 2 : if(csData.Inst.gem < LevelPrice(2)) {csLobbyManager.Inst.ShowInfoMessege(csInfo.Inst.GetWarnGemLetter()); return;}
			csData.Inst.gem -= LevelPrice(2); 
			csLobbyManager.Inst.GemUpdate();
			csData.Inst.Set(csWords.GEM, csData.Inst.gem);

			currentLvl += 1; 
			csData.Inst.Set(csWords.PET_LEVEL+id, currentLvl);  
			pet2PriceLbl.text = LevelPrice(2).ToString();
			break;
		}
		
		// Skipped by the early return when gems are short. An id outside 0 to 2 reaches this line
		// with nothing charged, and the label is left blank.
		explainLbl.text = GetExplain(id, currentLvl);
	}

	/// <summary>
	/// The button name gives the pet id, and the saved ownership flag decides whether the press
	/// adopts the pet or raises its level.
	/// </summary>
	public void GemBtn(GameObject go){
		int id = int.Parse(go.name);
		
		bool isBought = csData.Inst.GetBool(csWords.PET + id);
		if(isBought) { LevelUp(id); return;}
		else Buy(id);


	}
	/// <summary>
	/// Charges the fixed price, saves the gem total, and then sets the owned flag, so later presses
	/// go to LevelUp. With a stored level of 0, the price label then shows 10. The description
	/// label is not updated here.
	/// </summary>
	private void Buy(int id){
		switch(id){
		case 0 : if(csData.Inst.gem < this.pet0Price) 
			{csLobbyManager.Inst.ShowInfoMessege(csInfo.Inst.GetWarnGemLetter()); return;}
			csData.Inst.gem -= pet0Price; 
			csLobbyManager.Inst.GemUpdate();
			csData.Inst.Set(csWords.GEM, csData.Inst.gem);

			csData.Inst.Set(csWords.PET+id, true); 
			pet0Lbl.text = Linguist.Inst.currentLanguage == LanguageUID.ENGLISH ? 
				"blue cat\r\nlevel up" : "파란 고양이\r\n레벨업" ;
			pet0PriceLbl.text = LevelPrice(0).ToString();
			break;
		case 1 : if(csData.Inst.gem < this.pet1Price) 
			{csLobbyManager.Inst.ShowInfoMessege(csInfo.Inst.GetWarnGemLetter()); return;}
			csData.Inst.gem -= pet1Price; 
			csLobbyManager.Inst.GemUpdate();
			csData.Inst.Set(csWords.GEM, csData.Inst.gem);

			csData.Inst.Set(csWords.PET+id, true);
			pet1Lbl.text = Linguist.Inst.currentLanguage == LanguageUID.ENGLISH ? 
				"black cat\r\nlevel up" : "검은 고양이\r\n레벨업" ;
			pet1PriceLbl.text = LevelPrice(1).ToString();
			break;
		case 2 : if(csData.Inst.gem < this.pet2Price) 
			{csLobbyManager.Inst.ShowInfoMessege(csInfo.Inst.GetWarnGemLetter()); return;}
			csData.Inst.gem -= pet2Price; 
			csLobbyManager.Inst.GemUpdate();
			csData.Inst.Set(csWords.GEM, csData.Inst.gem);

			csData.Inst.Set(csWords.PET+id, true); 
			pet2Lbl.text = Linguist.Inst.currentLanguage == LanguageUID.ENGLISH ? 
				"yellow cat\r\nlevel up" : "노란 고양이\r\n레벨업" ;
			pet2PriceLbl.text = LevelPrice(2).ToString();
			break;
		}

	}

}
