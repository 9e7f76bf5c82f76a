/*
 * Hands out reusable lobby objects from per-id pools. GetTemplate returns the first instance in
 * the chosen pool whose GameObject is inactive; otherwise it clones that pool's prefab, appends
 * the clone and returns it, so deactivating an object is what gives it back to the pool.
 */
using UnityEngine;

public class csLobbyPool : MonoBehaviour 
{
	private static csLobbyPool inst;
	public static csLobbyPool Inst 
	{
		get 
		{
			return inst;
		}
	}
	/*
	 * 1	diamond
	 * 2	coins
	 * 3	token
	 */
	public Pool[] templatePool;

	void Awake()
	{
		inst = this;
	}
	
	public Transform GetTemplate(int id)
	{
		for(int i = 0; i < templatePool[id].pooledObjects.size; i++)
		{
			if(!templatePool[id].pooledObjects[i].gameObject.activeSelf)
			{
				return templatePool[id].pooledObjects[i];
			}
		}
		GameObject obj = Instantiate(templatePool[id].pooledObject) as GameObject;
		templatePool[id].pooledObjects.Add(obj.transform);
		return obj.transform;
	}
	
	[System.Serializable]
	public class Pool
	{
		public GameObject pooledObject;
		public int pooledAmount;
		public BetterList<Transform> pooledObjects = new BetterList<Transform>();
	}
}
