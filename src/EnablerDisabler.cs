/*
 * Calling EnableDisable activates every object in toEnable and then deactivates every object in
 * toDisable, so an object in both lists ends up inactive.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnablerDisabler : MonoBehaviour {

    public List<GameObject> toEnable = new List<GameObject>();
    public List<GameObject> toDisable = new List<GameObject>();


    public void EnableDisable()
    {
        foreach (var item in toEnable)
        {
            item.SetActive(true);
        }
        foreach (var item in toDisable)
        {
            item.SetActive(false);
        }
    }
}
