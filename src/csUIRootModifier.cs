/*
 * Switches the attached UIRoot to constrained-on-mobiles scaling at wake.
 */
using UnityEngine;

public class csUIRootModifier : MonoBehaviour {
	void Awake () {
		UIRoot root = GetComponent<UIRoot>();
		root.scalingStyle = UIRoot.Scaling.ConstrainedOnMobiles;
	}
	
	void Update () {
		
	}
}
