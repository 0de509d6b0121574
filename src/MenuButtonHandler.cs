using UnityEngine;

public class MenuButtonHandler : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void GoToMenu ()
    {
        Singleton<SceneLoader>.Instance.LoadLevelAsync(0, false);
    }
}
