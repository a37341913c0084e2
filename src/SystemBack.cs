/*
 * Escape, which is also the Android back button, returns from MapScene to HomeScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SystemBack : MonoBehaviour {
    void Update()
    {
     if (Input.GetKeyDown("escape")) {
         var scene = SceneManager.GetActiveScene();
         if (scene.name == "MapScene") {
             SceneManager.LoadScene("HomeScene");
         }
      }
    }
}
