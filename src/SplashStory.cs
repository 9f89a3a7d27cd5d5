/*
 * Logs "Scene_0" on start, then loads MainMenu once DelayInScene seconds (5 by default) pass.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashStory : MonoBehaviour {

    public float DelayInScene = 5f;
    void Start() {

        DMAD.Instance.LogEvent("Scene_0");
        Invoke("NextScene", DelayInScene);
    }

    public void NextScene() {

        SceneManager.LoadScene("MainMenu");
    }

}
