/*
 * Base combat unit that restores its health and colors on each enable, hits a target and takes
 * damage. Swing checks horizontal range, knocks the target back (and, with KnockbackAll, every
 * other listed enemy), rolls damage in GetAtk and applies it through the target's two-argument
 * Damage. Knockback and the red hit flash run as coroutines started by name; each restart stops
 * the previous run, so repeated hits replace earlier effects instead of stacking. Death and
 * UpdateHP are virtual so that derived units can add their own handling.
 */
using UnityEngine;
using System.Collections;

public class csUnit : MonoBehaviour {
    public enum UNITSTATE {
        IDLE,
        DEATH
    }

    public UNITSTATE uState;
    public tk2dSprite[] bodySprites;

    [HideInInspector]
    public Transform chTf;
    [HideInInspector]
    public Transform rootTf;
    [HideInInspector]
    public GameObject chGo;
    [HideInInspector]
    public csStat statSc;

    /// <summary>
    /// Coroutine names used with StartCoroutine and StopCoroutine by string; they must match the
    /// method names below.
    /// </summary>
    private const string knockBackMethod = "KnockBacking";
    private const string knockbackinitMethod = "KnockBackInit";
    private const string hitcolorinitMethod = "HitColorInit";
    private const string hitcolorMethod = "HitColor";
    private const string playerTag = "Player";

    protected int idleID;
    protected int runID;
    protected Animator animator;
    protected csUnit targetSc;

    protected bool isAttack;

    public bool canMove = true;

    protected virtual void Awake() {
        chGo = gameObject;
        chTf = transform;
        statSc = GetComponent<csStat>();
        animator = GetComponent<Animator>();
        rootTf = chTf.FindChild("Body");
    }

    protected virtual void OnEnable() {
        // Runs on every enable, so a reactivated unit comes back with full HP, IDLE state,
        // unrotated body and white sprites.
        Initialize();
    }

    protected virtual void Start() {
        idleID = Animator.StringToHash("Base Layer.idle");
        runID = Animator.StringToHash("Base Layer.run");
    }

    private void Initialize() {
        canMove = true;
        isAttack = false;
        statSc.CHP = statSc.MHP;
        uState = UNITSTATE.IDLE;
        rootTf.localEulerAngles = Vector3.zero;
        foreach (tk2dSprite sprite in bodySprites)
            sprite.color = Color.white;
    }

    protected void AttackTrue() {
        isAttack = true;
    }

    private void Attack() {
        bool critical = false;
        int dmg = GetAtk(ref critical);
        targetSc.Damage(dmg, critical);
    }

    protected int GetAtk(ref bool critical) {
        float dmg = statSc.ATK;
        float rnd = Random.Range(0f, 1f);
        float lckcri = statSc.LCK * 0.01f;
        // Critical chance is LCK as a percent plus CriRate. A critical multiplies damage by 1.5
        // plus CriDmgRate; for example, ATK 20 with CriDmgRate 0.2 gives 20 × 1.7 = 34.
        if (rnd < lckcri + statSc.CriRate) {
            critical = true;
            dmg *= 1 + (0.5f + statSc.CriDmgRate);
        }

        return Mathf.RoundToInt(dmg);
    }

    protected virtual void Swing() {
        if (targetSc.uState == UNITSTATE.DEATH)
            return;
        float dist = Mathf.Abs(targetSc.chTf.position.x - chTf.position.x);
        // The hit lands only within Range plus a 0.32 margin on x; otherwise HUD type 3 is shown.
        if (dist <= statSc.Range + 0.32f) {
            KnockBack(targetSc);
            Attack();
        }
        else
            csHUDManager.Inst.HUDUpdate(chTf.position, 3);

        // This runs after a miss too, pushing every enemy in the list except the target.
        if (statSc.KnockbackAll) {
            for (int i = 0; i < csGameManager.Inst.enemyList.size; i++) {
                if (csGameManager.Inst.enemyList[i].Equals(targetSc))
                    continue;
                KnockBack(csGameManager.Inst.enemyList[i]);
            }
        }
    }

    void KnockBack(csUnit csu) {
        // The coroutine runs on the struck unit, so its own KnockBackResist and canMove govern the
        // push, while the power comes from the attacker.
        csu.StartCoroutine(knockbackinitMethod, statSc.KnockBackPwr);
    }

    IEnumerator KnockBackInit(float pwr) {
        StopCoroutine(knockBackMethod);
        yield return new WaitForEndOfFrame();
        StartCoroutine(knockBackMethod,  pwr);
    }

    IEnumerator KnockBacking(float pwr) {
        // Speed starts at −pwr and rises by KnockBackResist per second until it turns positive;
        // for example, pwr 2 with resist 4 slows to a stop after about 0.5 s.
        float direction = pwr * -1f;
        while (true) {
            if (direction > 0f)
                break;
            direction += statSc.KnockBackResist * Time.deltaTime;
            if (canMove)
                chTf.Translate(Vector3.right * Time.deltaTime * direction);

            yield return null;
        }
    }

    public void Damage(float dmg) {
        if (uState == UNITSTATE.DEATH)
            return;

        // Dodge chance is LCK as a percent plus AvoidRate; this overload ignores DEF.
        float rnd = Random.Range(0f, 1f);
        float lckavo = statSc.LCK * 0.01f;
        if (rnd < lckavo + statSc.AvoidRate) {
            csHUDManager.Inst.HUDUpdate(chTf.position, 0);
            return;
        }

        dmg *= 1f - statSc.ReduceDmgRate;
        // Any hit that is not dodged deals at least 1.
        int realdmg = (dmg < 1) ? 1 : Mathf.RoundToInt(dmg);
        statSc.CHP -= realdmg;
        StartCoroutine(hitcolorinitMethod);
        csHUDManager.Inst.HUDUpdate(chTf.position, 2, realdmg);
        if (statSc.CHP <= 0) {
            statSc.CHP = 0;
            UpdateHP();
            Death();
        } else
            UpdateHP();
    }

    /// <summary>
    /// Used by Attack. Dodge uses LCK alone on a 0–100 roll, and DEF is subtracted before the
    /// percent reduction; for example, 30 damage with DEF 10 and ReduceDmgRate 0.25 gives (30 − 10)
    /// × 0.75 = 15.
    /// </summary>
    public void Damage(float dmg, bool critical) {
        if (uState == UNITSTATE.DEATH)
            return;

        float rnd = Random.Range(0f, 100f);
        if (rnd < statSc.LCK) {
            csHUDManager.Inst.HUDUpdate(chTf.position, 0);
            return;
        }

        dmg -= statSc.DEF;
        if (dmg < 1f) dmg = 1f;

        dmg *= 1f - statSc.ReduceDmgRate;
        int realdmg = (dmg < 1) ? 1 : Mathf.RoundToInt(dmg);
        statSc.CHP -= realdmg;
        StartCoroutine(hitcolorinitMethod);        
        if (critical)
            csHUDManager.Inst.HUDUpdate(chTf.position, 1, realdmg);
        else
            csHUDManager.Inst.HUDUpdate(chTf.position, 2, realdmg);

        // The integer Random.Range excludes its upper bound, so one of hit effects 0 to 3 is
        // taken.
        Transform tf = csObjectPool.Inst.GetHit(Random.Range(0, 4));
        tf.position = chTf.position + Vector3.up * 0.3f;
        GameObject go = tf.gameObject;
        go.SetActive(true);
        if (tag.Equals(playerTag) == false)
            csGameManager.Inst.PlaySound(6);
        else
            csGameManager.Inst.PlaySound(25);

        // HP is clamped at 0 and displayed before Death runs.
        if (statSc.CHP <= 0) {
            statSc.CHP = 0;
            UpdateHP();
            Death();
        } else
            UpdateHP();
    }

    protected virtual void Death() {
        uState = UNITSTATE.DEATH;
    }

    protected virtual void UpdateHP() {}

    IEnumerator HitColorInit() {
        // Stopping the running flash first keeps an earlier hit from turning the sprites white in
        // the middle of a newer flash.
        StopCoroutine(hitcolorMethod);
        yield return new WaitForEndOfFrame();
        StartCoroutine(hitcolorMethod);
    }

    IEnumerator HitColor() {
        foreach (tk2dSprite spr in bodySprites)
            spr.color = Color.red;
        yield return new WaitForSeconds(0.1f);
        foreach (tk2dSprite spr in bodySprites)
            spr.color = Color.white;
        yield break;
    }
}
