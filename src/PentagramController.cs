/*
 * Puzzle that is solved once every item in disableColliders is active. It then toggles objects,
 * turns off each item's BoxCollider2D and plays the sound. OnItemStateChanged reruns this check.
 */
using UnityEngine;
using System.Collections.Generic;

public class PentagramController : MonoBehaviour {

    public List<GameObject> toEnable = new List<GameObject>();
    public List<GameObject> toDisable = new List<GameObject>();

    public List<InventoryItem> disableColliders = new List<InventoryItem>();

    public AudioClip sound;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void CheckResult()
    {
        // Any inactive item ends the check. An empty list counts as solved on the first call.
        foreach (var item in disableColliders)
        {
            if (!item.gameObject.activeSelf)
            {
                return;
            }
        }

        
        foreach (GameObject g in toEnable)
        {
            g.SetActive(true);
        }
        foreach (GameObject g in toDisable)
        {
            g.SetActive(false);
        }
        foreach (var item in disableColliders)
        {
            // Each item needs a BoxCollider2D. Turning these off stops further clicks on the
            // placed items.
            item.GetComponent<BoxCollider2D>().enabled = false;
        }

        if (sound != null)
        {
            SoundPull.Instance.PlaySound(sound);
        }
    }

    public void OnItemStateChanged()
    {
        CheckResult();
    }

}
