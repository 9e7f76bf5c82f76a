/*
 * Checks every 5 seconds and turns the floor off once the player is more than 15.36 units past it
 * on the x axis.
 */
using UnityEngine;
using System.Collections;

public class csFloor : MonoBehaviour {
	const string checkMethod = "Check";
	Transform floorTf;
	void Awake () {
		floorTf = transform;
	}
	void OnEnable(){
		StartCoroutine(checkMethod);
	}
	IEnumerator Check(){
		while(true){
			yield return new WaitForSeconds(5f);
			if(csGameManager.Inst.playerSc.chTf.position.x - floorTf.position.x > 15.36f){
				gameObject.SetActive(false);
			}
		}
	}
}
