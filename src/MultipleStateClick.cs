/*
 * Lets a clicked object react to whichever inventory item is currently selected. Start finds the
 * GameController and, when the object has no BoxCollider2D, builds one from the mask collider.
 * Each click is ignored over UI, with nothing selected, or while a collectible item is only partly
 * gathered. With no enableObjects, the first matching required item is handed to the handler's
 * InteractiveZone or InventoryItem, whose OnMouseUp is then called. Otherwise the enableObjects
 * entry at the matched index is activated, the item is consumed, and the sound, OnClick callback
 * and the toEnable/toDisable lists run.
 */
using System.Collections.Generic;
using UnityEngine;

public class MultipleStateClick : MonoBehaviour
{
    public GameObject handler;
    public List<InventoryItem> requiredItems = new List<InventoryItem>();
    public List<GameObject> enableObjects = new List<GameObject>();

    public List<GameObject> toEnable = new List<GameObject>();
    public List<GameObject> toDisable = new List<GameObject>();

    public AudioClip sound;

    public MethodCallback OnClick;
    public BoxCollider2D mask;
    BoxCollider2D coll;
    GameController _gameController;

    void Start()
    {
        _gameController = FindObjectOfType<GameController>();
        coll = gameObject.GetComponent<BoxCollider2D>();
        if (coll == null)
        {
            CreateCollider();
        }
    }

    void CreateCollider()
    {
        // The new collider copies the mask's size, and its offset is the mask's world position
        // turned into this object's local space; the mask object is then hidden.
        BoxCollider2D c = gameObject.AddComponent<BoxCollider2D>();
        c.size = mask.size;
        c.offset = transform.InverseTransformPoint(mask.transform.position);
        mask.gameObject.SetActive(false);
    }

    void OnMouseDown()
    {
        if (UIClick.IsPointerOverUIObject()) return;

        // Returns when nothing is selected, or when a collectible's fullCount differs from the
        // selected slot's itemCount: with fullCount 3 and 2 pieces in the slot, the click does
        // nothing.
        if ((_gameController.selectedItem != null &&
            _gameController.selectedItem.collectible && _gameController.selectedItem.fullCount !=
            _gameController.inventoryController.GetSelectedSlot().itemCount)
            || _gameController.selectedItem == null) return;

        if (enableObjects.Count == 0)
        {
            for (int i = 0; i < requiredItems.Count; ++i)
            {
                // A null entry matches any selected item, and the first match in list order wins,
                // so entry order decides which requirement is passed on.
                if (requiredItems[i] == null || _gameController.selectedItemIcon == requiredItems[i].InventoryIcon)
                {
                    // The handler is tried as an InteractiveZone first and as an InventoryItem
                    // only if it has none.
                    InteractiveZone zone = handler.GetComponent<InteractiveZone>();
                    if (zone == null)
                    {
                        InventoryItem item = handler.GetComponent<InventoryItem>();
                        item.requiredItem = requiredItems[i];
                        item.OnMouseUp();
                    }
                    else
                    {
                        zone.requiredItem = requiredItems[i];
                        zone.OnMouseUp();
                    }
                    break;
                }
            }
        }
        else
        {
            bool matched = false;
            for (int i = 0; i < requiredItems.Count; ++i)
            {
                if (requiredItems[i] == null || _gameController.selectedItemIcon == requiredItems[i].InventoryIcon)
                {
                    // enableObjects is indexed in parallel with requiredItems, so it needs an
                    // entry at every index that can match.
                    enableObjects[i].SetActive(true);
                    if (requiredItems[i] != null)
                    {
                        // Only a real requirement uses up the selected item; a null wildcard match
                        // leaves the inventory as it is.
                        _gameController.inventoryController.UseSelectedItemInSlot();
                    }
                    matched = true;
                    break;
                }
            }
            if (!matched)
            {
                // With no match, no sound, callback or object toggling happens.
                return;
            }

            if (sound != null)
            {
                SoundPull.Instance.PlaySound(sound);
            }
            if (OnClick != null)
            {
                OnClick.method.Invoke();
            }

            foreach (GameObject go in toEnable)
            {
                go.SetActive(true);
            }

            foreach (GameObject go in toDisable)
            {
                go.SetActive(false);
            }
        }
    }
}
