/*
 * Counts the bolts whose GameObjects are inactive. When exactly three are inactive, each bolt that
 * is still active stops being an inventory item: its InventoryItem component is destroyed and its
 * InteractiveZone is enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BoltController : MonoBehaviour
{
    public InteractiveZone Template;
    public List<GameObject> bolts;
    public List<BoxCollider2D> masks;

    void Start()
    {

    }

    void Update()
    {

    }

    public void CheckLastBolt()
    {
        int count = 0;
        foreach (var bolt in bolts)
        {

            if (!bolt.activeSelf)
            {
                count++;
            }
        }
        // This is an exact match, not a threshold. With four bolts, the third removal converts the
        // last bolt, but a count of 4 converts nothing.
        if (count == 3)
        {
            for (var i = 0; i < bolts.Count; i++)
            {
                if (bolts[i].activeSelf)
                {
                    UnityEngine.Object.Destroy(bolts[i].GetComponent<InventoryItem>());
                    bolts[i].GetComponent<InteractiveZone>().enabled = true;
                }
            }
        }
    }
}
