/*
 * A three-item recipe: two ingredients followed by the resulting item.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemCombination : MonoBehaviour
{
    public List<InventoryItem> combination;  
}
