/*
 * Manages a fixed array of inventory slots and the item the player holds. Clicking a slot selects
 * it, or deselects it if it is already selected. When another slot is already selected and both
 * hold full stacks, the click first tries GameController's combinations; a match removes both
 * items and puts the result in the first empty slot. The selection is mirrored into
 * GameController.selectedItem and selectedItemIcon, which zones and items compare with their
 * required item.
 */
using UnityEngine;

public class InventoryController : MonoBehaviour {

    public InventorySlot[] Slots;

    public AudioClip slotClickSound;
    public AudioClip itemAddSound;

    private GameController gameController;
    private InventorySlot _selectedSlot;
    // Use this for initialization
    void Start () {
        gameController = FindObjectOfType<GameController>();
        _selectedSlot = null;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    public InventorySlot GetSelectedSlot()
    {
        return _selectedSlot;
    }
    public void OnSlotClicked(InventorySlot slot)
    {

        // Clicking a different slot either combines items or moves the selection. Clicking the
        // selected slot again clears it.
        if (slot != _selectedSlot)
        {
            
                
            if (_selectedSlot != null)
            {
                InventoryItem firstItem = _selectedSlot.LinkedObject.GetComponent<InventoryItem>();
                InventoryItem secondItem = slot.LinkedObject.GetComponent<InventoryItem>();
                //комбинация
                if(_selectedSlot.itemCount == firstItem.fullCount && slot.itemCount == secondItem.fullCount)
                {
                    foreach (var c in gameController.combinations)
                    {
                        // A null or incomplete recipe stops the search there, so recipes listed
                        // after it are not tried.
                        if (c == null || c.combination[0] == null || c.combination[1] == null || c.combination[2] == null)
                            break;

                        // Entries 0 and 1 are the ingredients and entry 2 is the result. Matching
                        // is by icon sprite, in either order.
                        if (c.combination[0].InventoryIcon == firstItem.InventoryIcon ||
                            c.combination[0].InventoryIcon == secondItem.InventoryIcon)
                        {
                            if (c.combination[1].InventoryIcon == firstItem.InventoryIcon ||
                                c.combination[1].InventoryIcon == secondItem.InventoryIcon)
                            {
                                _selectedSlot.RemoveItem();
                                slot.RemoveItem();
                                _selectedSlot.SetSelected(false);
                                _selectedSlot = null;
                                // After both removals at least one slot is empty, so a free slot
                                // is found here.
                                _selectedSlot = GetFreeSlot();
                                _selectedSlot.InsertItem(c.combination[2].gameObject);
                                c.combination[2].OnItemCollected.method.Invoke();
                                _selectedSlot.SetSelected(false);
                                _selectedSlot = null;
                                gameController.selectedItemIcon = null;
                                gameController.selectedItem = null;
                                Singleton<SoundPull>.Instance.PlaySound(itemAddSound);
                                return;
                            }
                        }
                    }
                }


                //обычный обмен
                    _selectedSlot.SetSelected(false);
                    _selectedSlot = null;
                }
                _selectedSlot = slot;
                _selectedSlot.SetSelected(true);
                gameController.selectedItemIcon = _selectedSlot.LinkedObjectSprite;
                gameController.selectedItem = _selectedSlot.LinkedObject.GetComponent<InventoryItem>();
        }
        else
        {
            _selectedSlot.SetSelected(false);
            _selectedSlot = null;
            gameController.selectedItemIcon = null;
            gameController.selectedItem = null;
        }                   
        // Every path except a successful combination ends here. The combination path returns
        // earlier, after playing itemAddSound.
        Singleton<SoundPull>.Instance.PlaySound(slotClickSound);
    }

    /// <summary>
    /// Puts a picked-up item in the first empty slot, hides its scene object and applies its
    /// toEnable and toDisable lists. If no slot is empty, only an error is logged and the item
    /// stays in the scene.
    /// </summary>
    public void OnInventoryItemCollected(GameObject item)
    {
        InventorySlot slot = GetFreeSlot();
        if (slot != null)
        {
            slot.InsertItem(item);
            item.SetActive(false);
            foreach (var obj in item.GetComponent<InventoryItem>().toEnable)
            {
                obj.SetActive(true);
            }
            foreach (var obj in item.GetComponent<InventoryItem>().toDisable)
            {
                obj.SetActive(false);
            }
            Singleton<SoundPull>.Instance.PlaySound(itemAddSound);
        }
        else
        {
            Debug.LogError("Not enough free slots to collect item!");
        }
    }

    /// <summary>
    /// Stacks collectible pieces. The slot already showing the same icon gets the piece and its
    /// count rises; otherwise a new stack starts in the first empty slot.
    /// </summary>
    public void OnCollectibleInventoryItemCollected(GameObject item)
    {
        InventorySlot slot = GetSlotWithCollectibleItem(item);
        if (slot != null)
        {
            slot.InsertCollectibleItem(item);
            item.SetActive(false);
            foreach (var obj in item.GetComponent<InventoryItem>().toEnable)
            {
                obj.SetActive(true);
            }
            foreach (var obj in item.GetComponent<InventoryItem>().toDisable)
            {
                obj.SetActive(false);
            }
            Singleton<SoundPull>.Instance.PlaySound(itemAddSound);
        }
        else
        {
            Debug.LogError("Not enough free slots to collect item!");
        }
    }


    private InventorySlot GetSlotWithCollectibleItem(GameObject item)
    {
        for (int i = 0; i < Slots.Length; i++)
        {
            // Matching is by icon sprite, so pieces that share an icon share one slot.
            if (Slots[i].LinkedObject != null && Slots[i].LinkedObjectSprite == item.GetComponent<InventoryItem>().InventoryIcon)
            {
                return Slots[i];
            }
        }
        return GetFreeSlot();
    }
        /// <summary>
        /// A slot counts as empty when it has no sprite. Returns null when every slot is full.
        /// </summary>
        private InventorySlot GetFreeSlot()
    {
        for (int i = 0; i < Slots.Length; i++)
        {
            if (Slots[i].IsEmpty())
            {
                return Slots[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Empties the whole selected slot, since RemoveItem zeroes the count, and clears the held
    /// item. Does nothing when no slot is selected.
    /// </summary>
    public void UseSelectedItemInSlot()   //использование
    {
        if(_selectedSlot != null)
        {
            _selectedSlot.RemoveItem();
            _selectedSlot.SetSelected(false);
            _selectedSlot = null;
            gameController.selectedItemIcon = null;
            gameController.selectedItem = null;
        }         
    }

    public void PlaySelectSound()
    {

    }
}
