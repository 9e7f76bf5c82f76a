/*
 * Registers a posting callback with the Android Twitter manager and initializes it at start; the
 * first successful post grants 50 gems, tracked by SHARED, and each result shows a toast.
 */
using UnityEngine;

public class csTwitter : MonoBehaviour {
    void Start() {
        AndroidTwitterManager.Instance.OnPostingCompleteAction += OnPostingCompleteAction;
        AndroidTwitterManager.Instance.Init();
    }

    void OnPostingCompleteAction(TWResult result) {
        if (result.IsSucceeded) {
            // Later successful shares pay nothing.
            if (csData.Inst.GetBool(csWords.SHARED) == false) {
                csData.Inst.gem += 50;
                csData.Inst.Set(csWords.GEM, csData.Inst.gem);
                csData.Inst.Set(csWords.SHARED, true);
                csGameManager.Inst.GemUpdate();
                csGameManager.Inst.DisplayAward("redgem", 50);
            }
            AndroidToast.ShowToastNotification("Success", 1);
        } else {
            AndroidToast.ShowToastNotification("Oops, post failed, something was wrong", 1);
        }
    }
}
