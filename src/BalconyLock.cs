/*
 * Four-dial combination lock. Each Code dial calls CheckResult after it changes. When every dial
 * shows its answer sprite, it plays the sound, toggles the listed objects and has the scene's
 * GameController return to the main zoom.
 */
using UnityEngine;

public class BalconyLock : MonoBehaviour {

    public Code[] lockCode;
    public Sprite[] answer;
    public GameObject[] toEnable;
    public GameObject[] toDisable;
    public AudioClip sound;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void CheckResult()
    {
        // Only indexes 0 to 3 are compared, so lockCode and answer each need at least four
        // entries; any extra entries are ignored.
        if(lockCode[0].currentSprite == answer[0]
            && lockCode[1].currentSprite == answer[1]
            && lockCode[2].currentSprite == answer[2]
            && lockCode[3].currentSprite == answer[3])
        {
            OnPuzzleSolving();
        }
        
    }

    void OnPuzzleSolving()
    {
        if (sound != null)
        {
            SoundPull.Instance.PlaySound(sound);
        }
        foreach (GameObject g in toEnable)
        {
            g.SetActive(true);
        }
        foreach (GameObject g in toDisable)
        {
            g.SetActive(false);
        }
        FindObjectOfType<GameController>().BackToMainZoom();
    }
}
