/*
 * Initializes ResourceManager, then loads the scene at build index one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameStart : MonoBehaviour {
    public void StartGame() {
        ResourceManager.Init();
        SceneManager.LoadScene(1);
    }
}
