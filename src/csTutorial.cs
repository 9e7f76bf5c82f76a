/*
 * Runs a one-time lobby tutorial as a step counter, tutNum, that two handlers advance. Act handles
 * presses of the highlighted actBtn, and Continue handles presses of the toContinue prompt. Most
 * Act steps move actBtn over the next lobby control and then either simulate that control's click
 * or write a level or equip value straight to csData and refresh the lobby through csLobbyManager.
 * Steps 6, 15 and 21 instead hide actBtn and show an explanation with toContinue, and the matching
 * Continue case brings the button back, so the two handlers must alternate at those points. The
 * last Act step stores "TUTORIAL" as true, and Awake then destroys the object on any later load.
 */
using UnityEngine;

public class csTutorial : MonoBehaviour {
    /// <summary>
    /// Prompt shown when an Act step ends on an explanation; Continue hides it again at steps 0, 6,
    /// 15 and 23.
    /// </summary>
    public GameObject toContinue;
    /// <summary>
    /// Battle introduction object, switched on by Continue at step 22 and off at step 23.
    /// </summary>
    public GameObject battle;
    /// <summary>
    /// The pointer button moved from control to control; its parent (left or right) decides what
    /// its localPosition offsets are measured from.
    /// </summary>
    public Transform actBtn;
    public Transform left;
    public Transform right;
    public UILabel explLbl;
    public UILabel lbl0;
    public UILabel lbl1;
    public UILabel lbl2;
    public UILabel lbl3;

    /// <summary>
    /// Current tutorial step. It starts at 0 and only moves forward; 3 to 5 are never reached
    /// because Act step 2 jumps straight to 6.
    /// </summary>
    int tutNum;

    void Awake() {
        // Once Act has stored TUTORIAL as true, the object removes itself before Start runs, so
        // the tutorial shows only until its first completion.
        if (csData.Inst.GetBool("TUTORIAL"))
            Destroy(gameObject);
    }

    void Start() {
        // Any language other than English falls through to the Korean texts.
        if (Linguist.Inst.currentLanguage == LanguageUID.ENGLISH) {
            lbl0.text = "touchable object";
            lbl1.text = "gold, gem";
            lbl2.text = "gold, key";
            lbl3.text = "hp, mp potion, gem";
        } else {
            lbl0.text = "다음의 물건들을 터치하면 아이템을 얻을 수 있다냥";
            lbl1.text = "골드, 보석";
            lbl2.text = "골드, 열쇠";
            lbl3.text = "체력약, 마력약, 보석";
        }
        // The head-leveling explanation is the opening text; later steps overwrite explLbl.
        explLbl.text = Linguist.Inst.currentLanguage == LanguageUID.ENGLISH
            ? "How to Level up player\r\nYou must level up head first because max level of body, arm, leg equals level of head"
            : "레벨업하는 방법에 대해서 알아보겠다냥\r\n몸, 팔, 다리의 레벨은 머리의 레벨을 넘을 수 없다냥\r\n이 때문이다냥 용사를 강하게 하려면 머리부터 키워야 한다냥";
    }

    /// <summary>
    /// Handles the steps that wait on the prompt: 0, 6, 15, 21, 22 and 23. Case 0 does not
    /// increment because Act step 0 does, while 6 and 15 increment because their Act step only
    /// showed the prompt. Any other step is ignored, so a stray press cannot skip ahead.
    /// </summary>
    public void Continue() {
        switch (tutNum) {
            case 0:
                toContinue.SetActive(false);
                actBtn.parent = left;
                actBtn.localPosition = new Vector2(116, 0);
                actBtn.gameObject.SetActive(true);
                break;
            case 6:
                toContinue.SetActive(false);
                actBtn.parent = left;
                actBtn.localPosition = new Vector2(0, -236);
                actBtn.gameObject.SetActive(true);
                tutNum++;
                break;
            case 15:
                toContinue.SetActive(false);
                actBtn.parent = left;
                actBtn.localPosition = new Vector2(240, -237);
                actBtn.gameObject.SetActive(true);
                tutNum++;
                break;
            // toContinue is left visible here, so the same prompt carries the player through steps
            // 22 and 23.
            case 21:
                actBtn.gameObject.SetActive(false);
                explLbl.text = Linguist.Inst.currentLanguage == LanguageUID.ENGLISH ? "Let's learn about battle field" : "전투에 대해서 알아보자냥";
                tutNum++;
                break;
            case 22:
                explLbl.text = string.Empty;
                battle.SetActive(true);
                tutNum++;
                break;
            // Does not increment; the next actBtn press runs Act case 23, which ends the tutorial.
            case 23:
                actBtn.gameObject.SetActive(true);
                toContinue.SetActive(false);
                battle.SetActive(false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Most cases place the button for the next control, act on the current one and increment.
    /// Cases 6, 15 and 21 hide the button and show the prompt without incrementing, and Continue
    /// increments afterwards.
    /// </summary>
    public void Act() {
        switch (tutNum) {
            case 0:
                actBtn.parent = right;
                actBtn.localPosition = new Vector2(74, 0);
                csLobbyManager.Inst.SelectHead();
                tutNum++;
                break;
            case 1:
                actBtn.parent = right;
                actBtn.localPosition = new Vector2(478, -434);
                // The click is simulated by sending OnClick to the toggle found by name, so the
                // named object must be active at this step, since GameObject.Find only finds
                // active objects.
                GameObject headStrengthenGo = GameObject.Find("Strengthen");
                UIToggle headStrengthenToggle = headStrengthenGo.GetComponent<UIToggle>();
                headStrengthenToggle.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                tutNum++;
                break;
            case 2:
                // Forces the head straight to level 9 and refreshes the stats, the head model and
                // the equip tab icon with that same value.
                csData.Inst.Set(csWords.LEVEL_HEAD, 9);
                csLobbyManager.Inst.DisplayCharaInfo();
                csLobbyManager.Inst.ShowHead(9);
                csLobbyManager.Inst.equipTapIconSpr.SetSprite(csLobbyManager.Inst.GetHeadSprite(9));
                // Skips 3 to 5 and lands on the head level-up step.
                tutNum = 6;
                break;
            case 6:
                actBtn.gameObject.SetActive(false);
                // Stores one above the level csInventory reports for the selected equipment; for
                // example, if it reports 9, then 10 is stored under LEVEL_HEAD and shown.
                int level = csInventory.Inst.GetEquipmentLevel();
                level++;
                csData.Inst.Set(csWords.LEVEL_HEAD, level);
                csLobbyManager.Inst.DisplayCharaInfo();
                csLobbyManager.Inst.ShowHead(level);
                csLobbyManager.Inst.equipTapIconSpr.SetSprite(csLobbyManager.Inst.GetHeadSprite(level));
                explLbl.text = Linguist.Inst.currentLanguage == LanguageUID.ENGLISH
                    ? "How to Level up magic\r\nmagic ignores DEF of enemy"
                    : "마법 레벨을 올려보겠다냥\r\n마법은 적의 방어력을 무시한다냥\r\n위기를 반전시킬 수 있는 강력한 도구이다냥";
                // The step stays at 6 until Continue case 6 hides this prompt and increments.
                toContinue.SetActive(true);
                break;
            case 7:
                actBtn.parent = right;
                actBtn.localPosition = new Vector2(158, 0);
                csLobbyManager.Inst.SelectSkill0();
                tutNum++;
                break;
            case 8:
                actBtn.parent = right;
                actBtn.localPosition = new Vector2(0, -168);
                GameObject magicInventoryGo = GameObject.Find("Inventory");
                UIToggle magicInventoryToggle = magicInventoryGo.GetComponent<UIToggle>();
                magicInventoryToggle.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                tutNum++;
                break;
            case 9:
                actBtn.parent = right;
                actBtn.localPosition = new Vector2(478, -434);
                // Fills the inventory panel opened at step 8 with the description of magic 1.
                csInventory.Inst.explainLabel.text = csInfo.Inst.GetMagicExplication(1);
                tutNum++;
                break;
            case 10:
                actBtn.parent = right;
                actBtn.localPosition = new Vector2(79, 0);
                // level is declared in case 6, but every case assigns it before use because the
                // whole switch shares one scope. Keys are built by appending the index, so
                // LEVEL_SKILL + 1 is "lvlskill1".
                level = csData.Inst.GetInt(csWords.LEVEL_SKILL + 1);
                // Writes 0 to "sklquant1" and marks the first magic slot as equipped before the
                // lobby is refreshed.
                csData.Inst.Set(csWords.MAGIC_QUANT + 1, 0);
                csData.Inst.Set(csWords.MAGIC0_EQUIPPED, 1);
                csLobbyManager.Inst.ShowUpgradeInfo(1, level);
                csLobbyManager.Inst.equipTapIconSpr.SetSprite("skl1");
                csLobbyManager.Inst.inventoryIconSpr.SetSprite("skl1");
                csLobbyManager.Inst.DisplayCharaInfo();
                tutNum++;
                break;
            case 11:
                actBtn.parent = right;
                actBtn.localPosition = new Vector2(478, -434);
                GameObject magicStrengthenGo = GameObject.Find("Strengthen");
                UIToggle magicStrengthenToggle = magicStrengthenGo.GetComponent<UIToggle>();
                magicStrengthenToggle.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                tutNum++;
                break;
            // Steps 12, 13, 14 and 15 each store one above the level csInventory reports, so four
            // presses on the same spot raise magic 1 four times.
            case 12:
                level = csInventory.Inst.GetEquipmentLevel();
                level++;
                csData.Inst.Set(csWords.LEVEL_SKILL + 1, level);
                csLobbyManager.Inst.ShowUpgradeInfo(1, level);
                csLobbyManager.Inst.DisplayCharaInfo();
                tutNum++;
                break;
            case 13:
                level = csInventory.Inst.GetEquipmentLevel();
                level++;
                csData.Inst.Set(csWords.LEVEL_SKILL + 1, level);
                csLobbyManager.Inst.ShowUpgradeInfo(1, level);
                csLobbyManager.Inst.DisplayCharaInfo();
                tutNum++;
                break;
            case 14:
                level = csInventory.Inst.GetEquipmentLevel();
                level++;
                csData.Inst.Set(csWords.LEVEL_SKILL + 1, level);
                csLobbyManager.Inst.ShowUpgradeInfo(1, level);
                csLobbyManager.Inst.DisplayCharaInfo();
                tutNum++;
                break;
            case 15:
                // The last magic level-up also hides the button and waits for Continue case 15.
                actBtn.gameObject.SetActive(false);
                level = csInventory.Inst.GetEquipmentLevel();
                level++;
                csData.Inst.Set(csWords.LEVEL_SKILL + 1, level);
                csLobbyManager.Inst.ShowUpgradeInfo(1, level);
                csLobbyManager.Inst.DisplayCharaInfo();
                explLbl.text = Linguist.Inst.currentLanguage == LanguageUID.ENGLISH
                    ? "How to equip berserker skill\r\nberserker skill can be triggered with full gauge"
                    : "버서커 스킬을 장착해보자냥\r\n버서커 스킬은 일정 게이지가 차면 발동시킬 수 있다냥\r\n적절한 타이밍에 발동시켜서 전투에 도움을 주라냥";
                toContinue.SetActive(true);
                break;
            case 16:
                actBtn.parent = right;
                actBtn.localPosition = new Vector2(159, 0);
                csLobbyManager.Inst.SelectPower0();
                tutNum++;
                break;
            case 17:
                actBtn.parent = right;
                actBtn.localPosition = new Vector2(0, -200);
                GameObject powerInventoryGo = GameObject.Find("Inventory");
                UIToggle powerInventoryToggle = powerInventoryGo.GetComponent<UIToggle>();
                powerInventoryToggle.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                tutNum++;
                break;
            case 18:
                actBtn.parent = right;
                actBtn.localPosition = new Vector2(478, -434);
                // Shows the description of berserker power 1 in the inventory panel opened at step
                // 17.
                csInventory.Inst.explainLabel.text = csInfo.Inst.GetBerserkerExplication(1);
                tutNum++;
                break;
            case 19:
                actBtn.parent = right;
                actBtn.localPosition = new Vector2(0, 0);
                // Same equip pattern as step 10, applied to power 1 and POWER0_EQUIPPED; here
                // ShowUpgradeInfo receives no level.
                csData.Inst.Set(csWords.POWER_QUANT + 1, 0);
                csData.Inst.Set(csWords.POWER0_EQUIPPED, 1);
                csLobbyManager.Inst.ShowUpgradeInfo(1);
                csLobbyManager.Inst.equipTapIconSpr.SetSprite("pwr1");
                csLobbyManager.Inst.inventoryIconSpr.SetSprite("pwr1");
                csLobbyManager.Inst.DisplayCharaInfo();
                tutNum++;
                break;
            case 20:
                actBtn.parent = right;
                actBtn.localPosition = new Vector2(503, 0);
                // Find matches the object name exactly as written.
                GameObject infoGo = GameObject.Find("Infomation");
                UIToggle infoToggle = infoGo.GetComponent<UIToggle>();
                infoToggle.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                tutNum++;
                break;
            case 21:
                actBtn.gameObject.SetActive(false);
                // The step stays at 21 so that Continue can swap this text for the battle
                // introduction.
                explLbl.text =
                    Linguist.Inst.currentLanguage == LanguageUID.ENGLISH ? "You can see overall information about knight when click the i button" : "i를 누르면 용사의 전체적인 정보를 볼 수 있다냥";
                toContinue.SetActive(true);
                break;
            case 23:
                // The completion flag is stored before the battle starts, so a reload after this
                // point no longer shows the tutorial.
                csData.Inst.Set("TUTORIAL", true);
                csLobbyManager.Inst.BattleBtn();
                break;
            default:
                break;
        }
    }
}
