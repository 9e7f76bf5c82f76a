using UnityEngine;

/// <summary>
/// Sits beside csStoryManager in the item reveal scene; tkspr shows the item being revealed.
/// </summary>
public class csItemEvent : MonoBehaviour {
	public tk2dSprite tkspr;
}
