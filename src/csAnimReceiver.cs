/*
 * Empty handlers for animation event names, so events fired by clips find a method and do nothing.
 */
using UnityEngine;

public class csAnimReceiver : MonoBehaviour {

	void Slash() {}
	void Swing() {}
	void OnEndAttackAnimation() {}
	void OnEndDyingAnimation() {}
	void FootStep() {}
}
