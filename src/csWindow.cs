/*
 * Every second, with even odds, toggles the attached mesh renderer so it flickers at random; the
 * loop restarts on each enable.
 */
using UnityEngine;
using System.Collections;

public class csWindow : MonoBehaviour {
    private const string lightOn = "LightOn";

    MeshRenderer lightGo;

    void Awake() {
        lightGo = GetComponent<MeshRenderer>();
    }

    void OnEnable() {
        StartCoroutine(lightOn);
    }

    IEnumerator LightOn() {
        int rnd = 0;
        while (true) {
            yield return new WaitForSeconds(1f);
            rnd = Random.Range(0, 2);
            if (rnd == 0)
                lightGo.enabled = !lightGo.enabled;
        }
    }
}
