/*
 * Restart reloads build index 1 through the shared SceneLoader.
 */
using UnityEngine;

public class RestartGame : MonoBehaviour
{
	void Start ()
    {
	
	}
	
	void Update ()
    {
	
	}

    public void Restart()
    {
        Singleton<SceneLoader>.Instance.LoadLevelAsync(1);
    }
}
