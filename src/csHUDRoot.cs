/*
 * Publishes this object's transform as a static root for HUD elements.
 */
using UnityEngine;

public class csHUDRoot : MonoBehaviour {
    /// <summary>
    /// Null until an Awake runs; if several instances exist, the last one to wake wins.
    /// </summary>
    public static Transform hudRoot;

    void Awake() {
        hudRoot = transform;
    }
}
