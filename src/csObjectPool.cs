/*
 * Keeps one pool per kind of in-game object (enemies, bosses, HUD, floors, souls, and per-id
 * arrays for skills, coins, effects, props and items) and hands out instances through one Get
 * method per pool. Every Get scans its pool's list for the first inactive instance and returns it;
 * otherwise it instantiates the pool's prefab, appends it and returns that, so pools never shrink
 * and an object is free again once its GameObject is deactivated. Only the enemy pool is
 * pre-filled, in Start. Callers set position, parent and active state on what they get.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class csObjectPool : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake, so Inst is null for any code that runs before this component wakes.
	/// </summary>
	private static csObjectPool inst;
	public static csObjectPool Inst 
	{
		get 
		{
			return inst;
		}
	}
	public Pool enemyPool;
	public Pool bossPool;
	public Pool hudPool;
	public Pool floorPool;
	public Pool soulPool;
	/// <summary>
	/// Each per-id array is indexed by the id passed to its Get method, so an id outside the
	/// array's length throws.
	/// </summary>
	public Pool[] skillPools;
	public Pool[] coinPools;
	public Pool[] slashPool;
	public Pool[] hitPool;
	public Pool[] barrelPool;
	public Pool[] chestPool;
	public Pool[] particlePool;
	public Pool[] torchCoinPool;
	public Pool[] petSkillPool;
	public Pool[] itemPool;
	
	void Awake()
	{
		inst = this;
	}
	
	void Start()
	{
		// Pre-creates pooledAmount enemies and deactivates each one right after adding it, so the
		// first GetEnemy calls find free instances; a count of zero or less creates none.
		for(int i = 0; i < enemyPool.pooledAmount; i++)
		{
			GameObject enemyObj = Instantiate(enemyPool.pooledObject) as GameObject;
			enemyPool.pooledObjects.Add(enemyObj.transform);
			enemyObj.SetActive(false);
		}
	}
	
	public Transform GetSoul()
	{
		// The first inactive entry wins, so with entries [active, inactive, inactive] index 1 is
		// returned; the scan cost grows with the pool size.
		for(int i = 0; i < soulPool.pooledObjects.size; i++)
		{
			if(!soulPool.pooledObjects[i].gameObject.activeSelf)
			{
				return soulPool.pooledObjects[i];
			}
		}
		// Reached only when every pooled instance is active. The new instance keeps the prefab's
		// own active state and is not deactivated here, unlike the ones made in Start.
		GameObject obj = Instantiate(soulPool.pooledObject) as GameObject;
		soulPool.pooledObjects.Add(obj.transform);
		return obj.transform;
	}
	
	public Transform GetTorchCoin(int id)
	{
		for(int i = 0; i < torchCoinPool[id].pooledObjects.size; i++)
		{
			if(!torchCoinPool[id].pooledObjects[i].gameObject.activeSelf)
			{
				return torchCoinPool[id].pooledObjects[i];
			}
		}
		GameObject obj = Instantiate(torchCoinPool[id].pooledObject) as GameObject;
		torchCoinPool[id].pooledObjects.Add(obj.transform);
		return obj.transform;
	}
	
	public Transform GetItem(int id)
	{
		for(int i = 0; i < itemPool[id].pooledObjects.size; i++)
		{
			if(!itemPool[id].pooledObjects[i].gameObject.activeSelf)
			{
				return itemPool[id].pooledObjects[i];
			}
		}
		GameObject obj = Instantiate(itemPool[id].pooledObject) as GameObject;
		itemPool[id].pooledObjects.Add(obj.transform);
		return obj.transform;
	}
	
	public Transform GetPetSkill(int id)
	{
		for(int i = 0; i < petSkillPool[id].pooledObjects.size; i++)
		{
			if(!petSkillPool[id].pooledObjects[i].gameObject.activeSelf)
			{
				return petSkillPool[id].pooledObjects[i];
			}
		}
		GameObject obj = Instantiate(petSkillPool[id].pooledObject) as GameObject;
		petSkillPool[id].pooledObjects.Add(obj.transform);
		return obj.transform;
	}

	public Transform GetParticle(int id)
	{
		for(int i = 0; i < particlePool[id].pooledObjects.size; i++)
		{
			if(!particlePool[id].pooledObjects[i].gameObject.activeSelf)
			{
				return particlePool[id].pooledObjects[i];
			}
		}
		GameObject obj = Instantiate(particlePool[id].pooledObject) as GameObject;
		particlePool[id].pooledObjects.Add(obj.transform);
		return obj.transform;
	}

	public Transform GetChest(int id)
	{
		for(int i = 0; i < chestPool[id].pooledObjects.size; i++)
		{
			if(!chestPool[id].pooledObjects[i].gameObject.activeSelf)
			{
				return chestPool[id].pooledObjects[i];
			}
		}
		GameObject obj = Instantiate(chestPool[id].pooledObject) as GameObject;
		chestPool[id].pooledObjects.Add(obj.transform);
		return obj.transform;
	}
	
	public Transform GetBarrel(int id)
	{
		for(int i = 0; i < barrelPool[id].pooledObjects.size; i++)
		{
			if(!barrelPool[id].pooledObjects[i].gameObject.activeSelf)
			{
				return barrelPool[id].pooledObjects[i];
			}
		}
		GameObject obj = Instantiate(barrelPool[id].pooledObject) as GameObject;
		barrelPool[id].pooledObjects.Add(obj.transform);
		return obj.transform;
	}
	
	public Transform GetSlash(int id)
	{
		for(int i = 0; i < slashPool[id].pooledObjects.size; i++)
		{
			if(!slashPool[id].pooledObjects[i].gameObject.activeSelf)
			{
				return slashPool[id].pooledObjects[i];
			}
		}
		GameObject obj = Instantiate(slashPool[id].pooledObject) as GameObject;
		slashPool[id].pooledObjects.Add(obj.transform);
		return obj.transform;
	}
	
	public Transform GetHit(int id)
	{
		for(int i = 0; i < hitPool[id].pooledObjects.size; i++)
		{
			if(!hitPool[id].pooledObjects[i].gameObject.activeSelf)
			{
				return hitPool[id].pooledObjects[i];
			}
		}
		GameObject obj = Instantiate(hitPool[id].pooledObject) as GameObject;
		hitPool[id].pooledObjects.Add(obj.transform);
		return obj.transform;
	}
	
	/// <summary>
	/// Shares enemyPool with Start, so instances pre-made there are handed out before any new one
	/// is instantiated.
	/// </summary>
	public Transform GetEnemy()
	{
		for(int i = 0; i < enemyPool.pooledObjects.size; i++)
		{
			if(!enemyPool.pooledObjects[i].gameObject.activeSelf)
			{
				return enemyPool.pooledObjects[i];
			}
		}
		GameObject obj = Instantiate(enemyPool.pooledObject) as GameObject;
		enemyPool.pooledObjects.Add(obj.transform);
		return obj.transform;
	}
	
	public Transform GetBoss()
	{
		for(int i = 0; i < bossPool.pooledObjects.size; i++)
		{
			if(!bossPool.pooledObjects[i].gameObject.activeSelf)
			{
				return bossPool.pooledObjects[i];
			}
		}
		GameObject obj = Instantiate(bossPool.pooledObject) as GameObject;
		bossPool.pooledObjects.Add(obj.transform);
		return obj.transform;
	}
	
	public Transform GetFloor()
	{
		for(int i = 0; i < floorPool.pooledObjects.size; i++)
		{
			if(!floorPool.pooledObjects[i].gameObject.activeSelf)
			{
				return floorPool.pooledObjects[i];
			}
		}
		GameObject obj = Instantiate(floorPool.pooledObject) as GameObject;
		floorPool.pooledObjects.Add(obj.transform);
		return obj.transform;
	}
	
	public Transform GetHUD()
	{
		for(int i = 0; i < hudPool.pooledObjects.size; i++)
		{
			// Uses activeInHierarchy instead of activeSelf, so an entry that is active itself but
			// sits under an inactive parent also counts as free.
			if(!hudPool.pooledObjects[i].gameObject.activeInHierarchy)
			{
				return hudPool.pooledObjects[i];
			}
		}
		GameObject obj = Instantiate(hudPool.pooledObject) as GameObject;
		Transform objTf = obj.transform;
		// New HUD instances go under csHUDRoot.hudRoot. Setting parent keeps the world scale, so
		// localScale is then forced back to one.
		objTf.parent = csHUDRoot.hudRoot;
		objTf.localScale = Vector3.one;
		hudPool.pooledObjects.Add(objTf);
		return objTf;
	}
	
	/*
	 * 0	common
	 * 1	magic
	 * 2	rear
	 */
	public Transform GetCoins(int id)
	{
		// Coin and skill pools also test activeInHierarchy, like the HUD pool, while the other
		// pools test activeSelf.
		for(int i = 0; i < coinPools[id].pooledObjects.size; i++)
		{
			if(!coinPools[id].pooledObjects[i].gameObject.activeInHierarchy)
			{
				return coinPools[id].pooledObjects[i];
			}
		}
		GameObject obj = Instantiate(coinPools[id].pooledObject) as GameObject;
		Transform objTf = obj.transform;
		coinPools[id].pooledObjects.Add(objTf);
		return objTf;
	}
	
	
	/*
	 * 0	Hit
	 * 1	Split 1
	 * 2	Split 2
	 * 3	Split 3
	 * 4	Buff
	 * 5	Buff2
	 * 6	Shield
	 */
	public Transform GetSkill(int id)
	{
		for(int i = 0; i < skillPools[id].pooledObjects.size; i++)
		{
			if(!skillPools[id].pooledObjects[i].gameObject.activeInHierarchy)
			{
				return skillPools[id].pooledObjects[i];
			}
		}
		// New coin and skill instances are not reparented, unlike HUD ones.
		GameObject obj = Instantiate(skillPools[id].pooledObject) as GameObject;
		Transform objTf = obj.transform;
		skillPools[id].pooledObjects.Add(objTf);
		return objTf;
	}
	
	/// <summary>
	/// Inspector-set pool. pooledObject is the prefab to clone, pooledAmount is read in this class
	/// only for the enemy pool in Start, and pooledObjects holds every instance ever created for
	/// this pool.
	/// </summary>
	[System.Serializable]
	public class Pool
	{
		public GameObject pooledObject;
		public int pooledAmount;
		public BetterList<Transform> pooledObjects = new BetterList<Transform>();
	}
}
