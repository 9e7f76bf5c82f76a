/*
 * Holds the game's fixed user-facing texts: warning messages, stat labels and item, skill and
 * spell descriptions. Each getter reads Linguist.Inst.currentLanguage at call time. It returns
 * English when that value equals LanguageUID.ENGLISH and Korean for any other value, so a language
 * change shows up on the next call without caching. Callers reach the component through the static
 * Inst, which Awake fills, so Linguist.Inst and this instance must both exist before any getter is
 * used.
 */
using UnityEngine;

public class csInfo : MonoBehaviour
{

    /// <summary>
    /// Static backing field for the singleton. Awake overwrites it, so with more than one instance
    /// the last to wake is the one returned.
    /// </summary>
    static csInfo inst;

    /// <summary>
    /// Returns null until some instance has run Awake, for example when accessed from another
    /// object's Awake that runs first.
    /// </summary>
    public static csInfo Inst
    {
        get
        {
            return inst;
        }
    }

    void Awake()
    {
        // Registered in Awake rather than Start so other components can use Inst from their own
        // Start.
        inst = this;
    }

    void Start()
    {

    }

    /// <summary>
    /// The language test is a strict equality with ENGLISH. Any other language value, not just
    /// Korean, falls through to the Korean text.
    /// </summary>
    public string GetWarnGoldLetter()
    {
        return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "Not enough gold" : "골드가 부족합니다";
    }

    public string GetWarnGemLetter()
    {
        return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "Not enough gem" : "보석이 부족합니다";
    }

    public string GetWarnKeyLetter()
    {
        return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "Not enough key" : "열쇠가 부족합니다";
    }

    public string GetWarnMPLetter()
    {
        return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "Not enough mp" : "마력이 부족합니다";
    }


    /// <summary>
    /// Returns the generic max-level warning. The two getters below give the rule that ties other
    /// parts' level caps to the head level.
    /// </summary>
    public string GetWarnLevelLetter()
    {
        return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "max level" : "최대 레벨입니다";
    }

    public string GetMaxHeadLevelLetter()
    {
        return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "max level is head level" : "최대 레벨은 머리 레벨과 같습니다.";
    }

    public string GetHeadLevelLetter()
    {
        return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "max level of torso, arms, legs is head level" : "몸, 팔, 다리의 최대 레벨은 머리 레벨과 같습니다.";
    }

    /// <summary>
    /// Shown when a new berserker skill is unlocked. The spell counterpart follows.
    /// </summary>
    public string GetLearnPowerLetter()
    {
        return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "You discovered new berserker skill" : "새로운 버서커 스킬을 발견했습니다.";
    }

    public string GetLearnMagicLetter()
    {
        return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "You discovered new magic spell" : "새로운 마법을 발견했습니다.";
    }

    /// <summary>
    /// These four labels start with a line break so each one begins a new line when appended to a
    /// description. The label is wrapped in a bracketed color tag closed by [-], and the trailing
    /// space leaves room for the value concatenated after it.
    /// </summary>
    public string GetPowerLetter()
    {
        return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "\r\n[FE2E2E]power[-] " : "\r\n[FE2E2E]파괴력[-] ";
    }

    public string GetDurationLetter()
    {
        return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "\r\n[FE2E2E]duration[-] " : "\r\n[FE2E2E]지속 시간[-] ";
    }

    public string GetFactorLetter()
    {
        return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "\r\n[FE2E2E]power rate[-] " : "\r\n[FE2E2E]강화 배수[-] ";
    }

    public string GetChanceLetter()
    {
        return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "\r\n[FE2E2E]Chance[-] " : "\r\n[FE2E2E]확률[-] ";
    }



    /// <summary>
    /// Unlike the labels above, these stat labels have no leading line break and are meant to sit
    /// inline. Each uses its own color tag: yellow-ish for level, green for hp, red for atk, blue
    /// for def.
    /// </summary>
    public string GetLevelLetter()
    {
        return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "[ffff00]lv[-] " : "[ffff00]레벨[-] ";
    }

    public string GetHpLetter()
    {
        return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "[58FA58]hp[-] " : "[58FA58]체력[-] ";
    }

    public string GetAtkLetter()
    {
        return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "[FE2E2E]atk[-] " : "[FE2E2E]공격력[-] ";
    }

    public string GetDefLetter()
    {
        return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "[5882FA]def[-] " : "[5882FA]방어력[-] ";
    }

    /// <summary>
    /// Maps a necklace id to a two-line description: a colored name, a line break, then the effect.
    /// Valid ids are 1 to 7. Zero, negative or larger ids return string.Empty in every language.
    /// For example, id 4 in English yields the heavy shoes name followed by "knockback resistance
    /// +4".
    /// </summary>
    public string GetNeckExplication(int id)
    {
        switch (id)
        {
            case 1:
                return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "[ffff00]necklace of push[-]\r\nknockback power +1" : "[ffff00]같은 극 목걸이[-]\r\n넉백 파워 +1";
            case 2:
                return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "[ffff00]necklace of sage[-]\r\nmagic power +30%" : "[ffff00]현자의 목걸이[-]\r\n마법 공격력 +30%";
            case 3:
                return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "[ffff00]necklace of mana[-]\r\nmp +50" : "[ffff00]마력의 목걸이[-]\r\n마력 +50";
            case 4:
                return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "[ffff00]necklace of heavy shoes[-]\r\nknockback resistance +4" : "[ffff00]과체중의 목걸이[-]\r\n넉백 저항 +4";
            case 5:
                return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "[ffff00]necklace of vacuity[-]\r\ndamage reduced by 10%" : "[ffff00]허무의 목걸이[-]\r\n피해 감소 10%";
            case 6:
                return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "[ffff00]necklace of berserk[-]\r\nduration of berserker x2" : "[ffff00]버서커의 목걸이[-]\r\n버서커 지속 시간 두배";
            case 7:
                return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "[ffff00]necklace of rage[-]\r\nberserker charging rate x2" : "[ffff00]분노의 목걸이[-]\r\n버서커 충전율 두배";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Same layout and id range as the necklaces, 1 to 7. Any other id returns string.Empty.
    /// </summary>
    public string GetRingExplication(int id)
    {
        switch (id)
        {
            case 1:
                return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "[ffff00]ring of critical[-]\r\ncritical chance +20%" : "[ffff00]영 좋지 않은 곳만 노리는 반지[-]\r\n치명타 확률 +20%";
            case 2:
                return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "[ffff00]ring of moment[-]\r\ncritical damage +50%" : "[ffff00]찰나의 반지[-]\r\n치명타 피해 +50%";
            case 3:
                return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "[ffff00]ring of luck[-]\r\nlck +5" : "[ffff00]행운의 반지[-]\r\n행운 +5";
            case 4:
                return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "[ffff00]ring of muscle[-]\r\natk +30%" : "[ffff00]근육의 반지[-]\r\n공격력 +30%";
            case 5:
                return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "[ffff00]ring of training[-]\r\ndef +30%" : "[ffff00]수련의 반지[-]\r\n방어력 +30%";
            case 6:
                return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "[ffff00]ring of shadow[-]\r\navoid chance +20%" : "[ffff00]잔영의 반지[-]\r\n회피율 +20%";
            case 7:
                return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "[ffff00]ring of archmage[-]\r\nrandomly cast a magic when cast the magic" : "[ffff00]대마도사의 반지[-]\r\n마법 사용시 알려진 마법을 확률적으로 시전";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Returns only the effect line, with no colored name. Valid ids are 1 to 7, and any other id
    /// returns string.Empty.
    /// </summary>
    public string GetBerserkerExplication(int id)
    {
        switch (id)
        {
            case 1:
                return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "critical chance 50%" : "치명타 확률 50%";
            case 2:
                return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "damage reduced by 50%" : "피해 감소 50%";
            case 3:
                return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "avoid rate 50%" : "회피 확률 50%";
            case 4:
                return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "knock back power +1" : "넉백 파워 +1";
            case 5:
                return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "attack range +0.5" : "공격범위 +0.5";
            case 6:
                return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "knock back all the enemy" : "모든 적 넉백";
            case 7:
                return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "Randomly attack extra enemy" : "검기를 날려서 임의의 적 추가 공격";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Spell descriptions have a plain, uncolored name line, then the target line. Only ids 1 to 6
    /// are defined, so id 7 already returns string.Empty.
    /// </summary>
    public string GetMagicExplication(int id)
    {
        switch (id)
        {
            case 1:
                return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "thunderbolt\r\ntarget : nearby enemy" : "번개\r\n범위 공격";
            case 2:
                return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "fireball\r\ntarget : 1 row" : "화염구\r\n1줄 공격";
            case 3:
                return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "insect swarm\r\ntarget : all the enemy : bind enemy" : "벌레떼\r\n전체 공격 : 이동 불가";
            case 4:
                return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "dimension distortion\r\ntarget : all the enemy : immediate death" : "차원 왜곡\r\n전체 공격 : 즉각적인 죽음";
            case 5:
                return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "iceberg\r\ntarget : all the enemy" : "빙산\r\n전체 공격";
            case 6:
                // Id 6 describes an effect rather than a target. It is the only spell here that
                // changes the berserker state instead of hitting enemies.
                return LanguageUID.ENGLISH == Linguist.Inst.currentLanguage ? "advent berserker\r\nbetter berserker effect but half duration" : "광전사 강림\r\n강화된 광전사가 되지만 지속시간 감소";
            default:
                return string.Empty;
        }
    }

}
