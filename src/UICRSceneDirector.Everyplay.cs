/*
 * Shows the Everyplay toggle when Everyplay is supported, then every 0.7 seconds shows the
 * recording label while the controller reports that it is recording.
 */
using UnityEngine;
using System.Collections;

public partial class UICRSceneDirector : MonoBehaviour {
    void OnEnable() {
        everyplayToggleObj.SetActive(Everyplay.IsSupported());
        // InvokeRepeating finds the method by its name, so renaming RefreshEveryplayText stops the
        // refresh without any error.
        InvokeRepeating("RefreshEveryplayText", 0.7f, 0.7f);
    }

    public GameObject everyplayToggleObj;
    public GameObject everyplayText;

    private void RefreshEveryplayText() {
        if (Everyplay.IsSupported()) {
            if (EveryplayController.mInstance != null) {
                if (EveryplayController.mInstance.isRecording) {    // 正在录
                    // The activeSelf checks mean SetActive is called only when the state actually
                    // changes.
                    if (!everyplayText.gameObject.activeSelf) {
                        everyplayText.gameObject.SetActive(true);
                    }
                }
                else {
                    if (everyplayText.gameObject.activeSelf) {
                        everyplayText.gameObject.SetActive(false);
                    }
                }
            }
            else {
                // When no controller exists, the toggle is hidden, and this method never shows it
                // again.
                if (everyplayToggleObj.activeSelf) {
                    everyplayToggleObj.SetActive(false);
                }
            }
        }
        else {
            if (everyplayToggleObj.activeSelf) {
                everyplayToggleObj.SetActive(false);
            }
        }
    }
}
