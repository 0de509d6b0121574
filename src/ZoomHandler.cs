/*
 * Steps a zoomed view through numbered states: each click on an interactive zone raises
 * iterationNumber and shows only the items and masks whose names contain the new number.
 */
using UnityEngine;
using System.Collections.Generic;
public class ZoomHandler : MonoBehaviour {
    public int iterationNumber;
    public List<GameObject> maskList = new List<GameObject>();
    public List<GameObject> itemList = new List<GameObject>();

    void Start() {
    }

    void Update() {

    }

    public void InteractiveZoneClicked(Collider2D collider)
    {
        iterationNumber++;
        foreach (GameObject item in itemList)
        {
            // Matching is by substring: going from 1 to 2 shows item2 and hides item1, and a name
            // like item12 matches both 1 and 2.
            if (item.name.Contains(iterationNumber.ToString()))
                item.SetActive(true);
            else
                item.SetActive(false);
        }

        foreach (GameObject mask in maskList)
        {
            if (mask.name.Contains(iterationNumber.ToString()))
                mask.SetActive(true);
            else
                mask.SetActive(false);
        }
    }
}
