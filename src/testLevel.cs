/*
 * Loads the scene at build index 1 when Load is called; the other fields are not read here.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class testLevel : MonoBehaviour {

    MenuController menuController;
    public AudioMixer mixer;
    public LevelInfo levels;
    public AudioClip main, clickSound, endLevelSound;

    public void Load() {
        SceneManager.LoadScene(1);
    }

    void Start() {
    }

    void Update() {
    }
}
