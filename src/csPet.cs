/*
 * Drives one pet companion during a run. Awake reads the pet's id from its GameObject name, Start
 * computes its attack power from the player's ATK, and AniRun starts an endless random tween
 * between five lanes that AniDeath cancels. Trigger rolls a per-pet chance and, on success,
 * damages enemies, plays sounds and shows a pooled skill effect. Public calls do nothing until
 * isActive is true.
 */
using UnityEngine;

public class csPet : MonoBehaviour 
{
	private const string runStr = "_run";
	private const string dthStr = "_dth";
	// 0~2
	[SerializeField] private int id;
	[SerializeField] private float pwr;
	[SerializeField] private bool isActive;
	private GameObject petGo;
	private Transform petTf;
	private tk2dSpriteAnimator anim;
	private Vector3 moveVec = Vector3.zero;
	/// <summary>
	/// Indexed by id, so only pets 0 and 1 use it; pet 2 places its effects on the enemies instead.
	/// </summary>
	private Vector3[] skillVec = new []{new Vector3(0.1f, 0.12f, 0), new Vector3(0.1f, 0.12f, 0)};
	private float[] spawnYs = new []{0.32f, 0.16f, 0, -0.16f, -0.32f};
	private float[] spawnZs = new []{0.9f, 0.5f, 0, -0.5f, -0.9f};
	
	void Awake()
	{
		// The name must be an integer string such as "1"; id then selects the power source, x
		// offset, animation clips and skill branch.
		id = int.Parse(name);
		petGo = gameObject;
		petTf = transform;
		anim = GetComponent<tk2dSpriteAnimator>();
	}
	
	void Start()
	{
		isActive = true;
		int level = csData.Inst.GetInt(csWords.PET_LEVEL+id);
		int extraAtk = 0;
		switch(id)
		{
			case 0:
				extraAtk = csData.Inst.Pet0Pwr;
				moveVec.x = -0.48f;
				break;
			case 1:
				extraAtk = csData.Inst.Pet1Pwr;
				moveVec.x = -0.64f;
				break;
			case 2:
				extraAtk = csData.Inst.Pet2Pwr;
				moveVec.x = -0.8f;
				break;
		}
		// Power is a percentage of the player's attack: level 10 with extraAtk 5 and ATK 200 gives
		// 0.15 × 200 = 30.
		float multiply = (level+extraAtk)*.01f;
		pwr = csGameManager.Inst.playerSc.statSc.ATK*multiply;
	}
	
	private void Move()
	{
		// Random.Range with ints excludes 5, so index is 0 to 4 and pairs a Y and Z from the same
		// slot; x keeps the per-pet value.
		int index = Random.Range(0, 5);
		moveVec.y = spawnYs[index];
		moveVec.z = spawnZs[index];
		// Move re-schedules itself on completion, so the pet keeps changing lanes every second
		// until LeanTween.cancel in AniDeath.
		LeanTween.moveLocal(petGo, moveVec, 1f).setOnComplete(Move);
	}
	
	public void AniRun()
	{
		if(!isActive)
			return;
		Move();
		// Clip names are the id followed by the suffix, for example "2_run".
		anim.Play(id+runStr);
	}
	
	public void AniDeath()
	{
		if(!isActive)
			return;
		LeanTween.cancel(petGo);
		anim.Play(id+dthStr);
	}
	
	public void Trigger()
	{
		if(!isActive)
			return;
		// A roll of 0.25 fires the skill when the pet's chance is 0.3; an equal or higher roll
		// does nothing.
		float ran = Random.Range(0, 1f);
		switch(id)
		{
			case 0:
				if(ran < csData.Inst.Pet0Chance)
				{
					BetterList<csEnemy> enemies = new BetterList<csEnemy>();
					for(int i = 0; i < csGameManager.Inst.enemyList.size; i++)
					{
						float extDist = Mathf.Abs(csGameManager.Inst.enemyList[i].chTf.position.x-csGameManager.Inst.playerSc.chTf.position.x);
						// Only horizontal distance to the player counts; enemies within 0.96 units
						// on x are hit.
						if(extDist < .96f)
						{
							enemies.Add(csGameManager.Inst.enemyList[i]);
						}
					}
					// With no enemy in range the method returns before any sound or effect.
					if(enemies.size == 0)
						return;
					for(int i = 0; i < enemies.size; i++)
					{
						enemies[i].Damage(pwr);
					}
					csGameManager.Inst.PlaySound(23);
					csGameManager.Inst.PlaySound(24);
					Transform skillTf = csObjectPool.Inst.GetPetSkill(id);
					skillTf.parent = petTf;
					skillTf.localPosition = skillVec[id];
					GameObject skillGo = skillTf.gameObject;
					skillGo.SetActive(true);
				}
				break;
			case 1:
				if(ran < csData.Inst.Pet1Chance)
				{
					BetterList<csEnemy> enemies = new BetterList<csEnemy>();
					for(int i = 0; i < csGameManager.Inst.enemyList.size; i++)
					{
						float extDist = Mathf.Abs(csGameManager.Inst.enemyList[i].chTf.position.x-csGameManager.Inst.playerSc.chTf.position.x);
						if(extDist < .96f)
						{
							enemies.Add(csGameManager.Inst.enemyList[i]);
						}
					}
					if(enemies.size == 0)
						return;
					for(int i = 0; i < enemies.size; i++)
					{
						enemies[i].Damage(pwr);
					}
					csGameManager.Inst.PlaySound(23);
					csGameManager.Inst.PlaySound(24);
					Transform skillTf = csObjectPool.Inst.GetPetSkill(id);
					skillTf.parent = petTf;
					skillTf.localPosition = skillVec[id];
					GameObject skillGo = skillTf.gameObject;
					skillGo.SetActive(true);
				}
				break;
			case 2:
				if(ran < csData.Inst.Pet2Chance)
				{
					BetterList<csEnemy> enemies = new BetterList<csEnemy>();
					for(int i = 0; i < csGameManager.Inst.enemyList.size; i++)
					{
						// Pet 2 hits every enemy in the list regardless of distance and takes one
						// pooled effect per enemy.
						enemies.Add(csGameManager.Inst.enemyList[i]);
					}
					if(enemies.size == 0)
						return;
					for(int i = 0; i < enemies.size; i++)
					{
						enemies[i].Damage(pwr);
						Transform skillTf = csObjectPool.Inst.GetPetSkill(id);
						skillTf.position = enemies[i].chTf.position;
						GameObject skillGo = skillTf.gameObject;
						skillGo.SetActive(true);						
					}
					csGameManager.Inst.PlaySound(23);
				}
				break;
		}	
	}
}
