/*
 * Spawns each wave just ahead of the player. Spawn adds a boss on the last wave of each stage, ten
 * enemies in random lanes and several chest or barrel rolls, then advances wave. Enemies go into
 * csGameManager's enemyList with their lane index in line, which csSkillManager reads. Stats come
 * from monster ids that GetID derives from the wave.
 */
using UnityEngine;

public class csSpawnManager : MonoBehaviour {

	private const string waveStr = " wave";

	private int numOfEnemy = 10;
	public UILabel waveLbl;
	/// <summary>
	/// Parallel per-lane arrays; the same index j picks y, z and cse.line.
	/// </summary>
	private float[] spawnYs = new float[]{-0.32f, -0.48f, -0.64f, -0.8f, -0.96f};
	private float[] spawnZs = new float[]{0.0f, -0.5f, -0.9f, -1.5f, -2.0f};
	/// <summary>
	/// Scratch vector reused by every spawn; each use sets all three components.
	/// </summary>
	private Vector3 spawnVec = Vector3.zero;
	public int wave;
	private int finalBoss;
	
	void Awake(){
		inst = this;	
	}
	
	void Start(){
		wave = csData.Inst.wave;		
		// START_WAVE is one-based while wave is zero-based.
		csGameManager.Inst.START_WAVE = wave + 1; 
		WaveUpdate();
	}
	
	void WaveUpdate(){
		waveLbl.text = wave.ToString() + waveStr;
	}
	
	#region FLOOR SPAWN
	public void SpawnFloor(float x){
		Transform tf = csObjectPool.Inst.GetFloor(); 
		GameObject go = tf.gameObject;
		go.SetActive(true);	
		
		tf.position = Vector3.right * x;		
	}
	#endregion
	
	#region BOSS SPAWN
	/// <summary>
	/// Boss stats are the id's stats scaled: HP ×6, attack ×2, gold ×3, power and resist ×3, crit
	/// +0.05. The stored id is id*5.
	/// </summary>
	void SetBoss(csEnemy cse, int id){
		int hp = GetMonsterHP(id) * 6;
		int atk = GetMonsterAtk(id) * 2;
		int def = GetMonsterDef(id);
		int ctr = 10;
		int gld = GetMonsterGold(id) * 3;
		float pow = GetMonsterPower(id) * 3.0f;
		float resist = GetMonsterResist(id) * 3.0f;
		float cri = GetMonsterCriRate(id) + 0.05f;
		float avo = GetMonsterAvoRate(id);
		
		cse.statSc.SetStat(hp, atk, def, ctr, gld, pow, resist, cri, avo);								
		cse.id = id * 5;
	}
	#endregion

	#region ENEMY SPAWN
	void SetEnemy(csEnemy cse){
		int id = GetID();
		
		int hp = GetMonsterHP(id);
		int atk = GetMonsterAtk(id);
		int def = GetMonsterDef(id);
		int ctr = 5;
		int gld = GetMonsterGold(id);
		float pow = GetMonsterPower(id);
		float resist = GetMonsterResist(id);
		float cri = GetMonsterCriRate(id);
		float avo = GetMonsterAvoRate(id);
		
		cse.statSc.SetStat(hp, atk, def, ctr, gld, pow, resist, cri, avo);			
				
		// The sprite name wraps every 245 ids: id 250 gives "1005".
		cse.bodySprites[0].SetSprite((id % 245 + 1000).ToString());
		cse.id = id;
	}
	#endregion
	
	#region SPAWN
	public void Spawn(){
		csGameManager.Inst.PROGRESS_WAVE++;
		
		// Fires on the last wave of each stage: if WavePerStage were 25, waves 24, 49 and so on.
		// The boss stands 7 units ahead in lane 2.
		if(wave % csData.Inst.WavePerStage == csData.Inst.WavePerStage - 1){
			csMusic.Inst.ChangeBgm(1, 1, 1.0f, false);	
			csGameManager.Inst.Invoke("GoOnBgm", 2.69f);

			spawnVec.x = csGameManager.Inst.playerSc.chTf.position.x + 7.0f;
			spawnVec.y = -0.64f;
			spawnVec.z = -0.04f;
			
			Transform tf = csObjectPool.Inst.GetBoss(); 
			GameObject go = tf.gameObject;
			go.SetActive(true);	
			
			tf.position = spawnVec;
			
			csEnemy cse = tf.GetComponent<csEnemy>();
		
			csGameManager.Inst.enemyList.Add(cse);
			cse.line = 2;
			
			// floor(wave*0.04)*7+6 picks the last slot of the sector: wave 49 gives floor(1.96)=1,
			// so the id is 13.
			int id = Mathf.FloorToInt(wave * 0.04f);
			id *= 7;
			id += 6;
			
			SetBoss(cse, id);
			
			cse.bodySprites[0].SetSprite((id % 245 + 1000).ToString());
		}
		
		for(int i = 0; i < numOfEnemy; i++){
			int j = Random.Range(0, spawnYs.Length);
			
			// Places the enemy 4 to 6.56 units ahead of the player.
			spawnVec.x = Random.Range(csGameManager.Inst.playerSc.chTf.position.x + 4.0f, csGameManager.Inst.playerSc.chTf.position.x + 6.56f);
			spawnVec.y = spawnYs[j];
			spawnVec.z = spawnZs[j];
			
			Transform tf = csObjectPool.Inst.GetEnemy(); 
			GameObject go = tf.gameObject;
			go.SetActive(true);	
			
			tf.position = spawnVec;
			
			csEnemy cse = tf.GetComponent<csEnemy>();
						
			csGameManager.Inst.enemyList.Add(cse);
			cse.line = j;
			
			SetEnemy(cse);
		}
		
		int num = 0;
		float sp = Random.Range(0.0f, 1.0f);
		
		// Rolls chests 2–3 times before wave 400, 4–5 times before 800 and 5–6 after, with the
		// higher count at 40%.
		if(wave < 400){
			num = (sp < 0.6f) ? 2 : 3;
		}
		else if(wave < 800){
			num = (sp < 0.6f) ? 4 : 5;
		}
		else{
			num = (sp < 0.6f) ? 5 : 6;
		}

		for(int i = 0; i < num; i++){
			CreateChest();		
		}
						
		// Uses a fresh random id for the current wave before wave increments.
		csGameManager.Inst.chestGold = GetMonsterGold(GetID());
		
		wave++;
		
		WaveUpdate();
		
	}
	#endregion
	
	#region CHEST
	/// <summary>
	/// Each roll spawns either a barrel (below ChanceToBox) or a chest, each picked from two pool
	/// variants.
	/// </summary>
	void CreateChest(){
		float sp = Random.Range(0.0f, 1.0f);
		
		if(sp < csData.Inst.ChanceToBox){
			int j = Random.Range(0, spawnYs.Length);
		
			spawnVec.x = Random.Range(csGameManager.Inst.playerSc.chTf.position.x + 4.0f, csGameManager.Inst.playerSc.chTf.position.x + 6.56f);
			spawnVec.y = spawnYs[j];
			spawnVec.z = spawnZs[j];
			
			Transform tf = csObjectPool.Inst.GetBarrel(Random.Range(0, 2)); 
			GameObject go = tf.gameObject;
			go.SetActive(true);	
			
			tf.position = spawnVec;
		}
		else{
			int j = Random.Range(0, spawnYs.Length);
		
			spawnVec.x = Random.Range(csGameManager.Inst.playerSc.chTf.position.x + 4.0f, csGameManager.Inst.playerSc.chTf.position.x + 6.56f);
			spawnVec.y = spawnYs[j];
			spawnVec.z = spawnZs[j];		
			
			Transform tf = csObjectPool.Inst.GetChest(Random.Range(0, 2)); 
			GameObject go = tf.gameObject;
			go.SetActive(true);	
			
			tf.position = spawnVec;
		}
	}
	#endregion
	
	#region MONSTER POWER
	/// <summary>
	/// The base idx advances by 7 every 25 waves. arange adds one every 5 waves within a stage. For
	/// wave 30 at stage position 12, idx 7 + 2 gives an id from 9 to 11.
	/// </summary>
	int GetID(){
		int idx = Mathf.FloorToInt(wave * 0.04f);
	
		idx *= 7;
		
		int arange = wave % csData.Inst.WavePerStage;
		arange = Mathf.FloorToInt(arange * 0.2f);
	
		return Random.Range(idx + arange, idx + arange + 3);

	}
	
	/// <summary>
	/// sector is about id/7, and each step adds i plus 59 (odd) or 58+i (even). For id 15: sector
	/// 2, slot 1; 3→61→121, plus 7, gives 128.
	/// </summary>
	public int GetMonsterHP(int id){
		int sector = Mathf.FloorToInt(id * 0.143f);
		int slot = id % 7;
		
		int tempOffset = 3;
		for(int i = 0; i < sector; i++){
			tempOffset += i;
			if(i%2 == 1){
				tempOffset += 59;
			}
			else{
				tempOffset += 58 + i;	
			}
		}
		
		int value = tempOffset + slot * 7;
		
		return value;
		
	}

	/// <summary>
	/// Uses the ceiling, unlike HP. For id 15: sector 3, so 42 + 1 × rnd(5 to 9) gives 47 to 51.
	/// </summary>
	public int GetMonsterAtk(int id){
		int sector = Mathf.CeilToInt(id * 0.143f);
		int slot = id % 7;
		
		int rnd = Random.Range(5, 10);
		
		int value = 21 * (sector - 1) + slot * rnd;
		
		return value;
	}
	
	public int GetMonsterDef(int id){
		return id;
	}
	
	/// <summary>
	/// One random value is added once per sector. For id 15: 10 + rnd + 26 + rnd + 1, which gives
	/// 57 to 75.
	/// </summary>
	public int GetMonsterGold(int id){
		int sector = Mathf.FloorToInt(id * 0.143f);
		int slot = id % 7;
		
		int tempOffset = 10;
		int rnd = Random.Range(10, 20);
		
		for(int i = 0; i < sector; i++){	
			tempOffset += 26 * i + rnd;
		}
		
		tempOffset += slot;
		
		return tempOffset;
	}
	
	/// <summary>
	/// These four return the same constant for every id.
	/// </summary>
	public float GetMonsterPower(int id){
		return 1.5f;
	}
	
	public float GetMonsterResist(int id){
		return 2.0f;
	}
	
	public float GetMonsterCriRate(int id){
		return 0.0f;
	}
	
	public float GetMonsterAvoRate(int id){
		return 0.0f;
	}
	#endregion
	
	private static csSpawnManager inst;
	public static csSpawnManager Inst{
		get{
			return inst;
		}
	}
}
