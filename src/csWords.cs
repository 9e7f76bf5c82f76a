/*
 * Central table of string keys that csData uses to store and read saved values such as currency,
 * progress, part and skill levels, equipped flags, slot additions, sound settings and ad removal.
 * Some keys are combined with an index by string concatenation; for example, LEVEL_SKILL + 1 gives
 * "lvlskill1" and MAGIC_QUANT + 1 gives "sklquant1", as the tutorial does.
 */
using UnityEngine;

public class csWords {
    /// <summary>
    /// The fields are static readonly values read at run time. Changing a string changes the
    /// storage key, so values saved under the old string are no longer reached through that field.
    /// </summary>
    public static readonly string RATE = "rate";
    public static readonly string SHARED = "shared";
    public static readonly string MUSIC = "msc";
    public static readonly string MUSIC_VOL = "mscvol";
    public static readonly string SFX = "sfx";
    public static readonly string SFX_VOL = "sfxvol";
    public static readonly string GOLD = "gold";
    public static readonly string GEM = "gem";
    public static readonly string STORY = "story";
    public static readonly string WAVE = "wave";
    public static readonly string KILL = "kill";
    public static readonly string BOX = "box";
    public static readonly string TORCH = "torch";
    public static readonly string HIGHEST = "high";
    public static readonly string COMPLETE = "complete";
    public static readonly string PET = "pet";
    public static readonly string PET_LEVEL = "petlvl";
    public static readonly string LEVEL_HEAD = "lvlhead";
    public static readonly string LEVEL_TORSO = "lvltorso";
    public static readonly string LEVEL_ARM = "lvlarm";
    public static readonly string LEVEL_LEG = "lvlleg";
    public static readonly string LEVEL_SWORD = "lvlsword";
    public static readonly string LEVEL_SKILL = "lvlskill";
    public static readonly string RING0_EQUIPPED = "ring0equipped";
    public static readonly string RING1_EQUIPPED = "ring1equipped";
    public static readonly string NECK0_EQUIPPED = "neck0equipped";
    public static readonly string NECK1_EQUIPPED = "neck1equipped";
    /// <summary>
    /// The MAGIC keys use "skl" in their values. The tutorial equips magic 1 through
    /// MAGIC0_EQUIPPED and berserker power 1 through POWER0_EQUIPPED.
    /// </summary>
    public static readonly string MAGIC0_EQUIPPED = "skl0equipped";
    public static readonly string MAGIC1_EQUIPPED = "skl1equipped";
    public static readonly string POWER0_EQUIPPED = "power0equipped";
    public static readonly string POWER1_EQUIPPED = "power1equipped";
    public static readonly string RING_QUANT = "ringquant";
    public static readonly string NECK_QUANT = "neckquant";
    public static readonly string MAGIC_QUANT = "sklquant";
    public static readonly string POWER_QUANT = "pwrquant";
    public static readonly string POTION_LEVEL = "potionlevel";
    public static readonly string POTION_NUM = "potionnum";
    public static readonly string SKILL_SLOT_ADD = "sklslotadd";
    public static readonly string NECK_SLOT_ADD = "neckslotadd";
    public static readonly string RING_SLOT_ADD = "ringslotadd";
    public static readonly string AD_BANNER_REMOVED = "adbanner";
    public static readonly string AD_POPUP_REMOVED = "adpopup";
}
