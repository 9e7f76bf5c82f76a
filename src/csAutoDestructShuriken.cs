/*
 * Deactivates its particle object once the particle system and its children have all finished,
 * polling every 0.1 seconds from each enable. It also puts every child particle renderer on the
 * Foreground sorting layer. Deactivating rather than destroying lets the object be re-enabled and
 * reused.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class csAutoDestructShuriken : MonoBehaviour {

	const string checkAliveMethod = "CheckIfAlive";
	const string sortingLayerName = "Foreground";

	private ParticleSystem ps;
	private ParticleSystemRenderer[] psr;
	
    void Awake( )
    {
		ps = this.GetComponent<ParticleSystem>();
		psr = GetComponentsInChildren<ParticleSystemRenderer>();
		for(int i = 0; i < psr.Length; i++)
		psr[i].sortingLayerName = sortingLayerName;
    }

	void OnEnable()
	{
		StartCoroutine( checkAliveMethod );
	}

	IEnumerator CheckIfAlive ()
	{
		// Loops until SetActive(false) deactivates the object, which stops the coroutine; OnEnable
		// starts a new one.
		while( true ) {
			yield return new WaitForSeconds(0.1f);
			if( !ps.IsAlive(true) ) {
				this.gameObject.SetActive( false );
			}
		}
	}
}
