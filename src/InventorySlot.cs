/*
 * One inventory cell. It holds the linked scene object, its icon sprite and a count, and drives
 * the Icon, Selector and count Text UI. Whether the slot is empty depends only on
 * LinkedObjectSprite. The insert methods fill the slot and raise the count, RemoveItem clears it
 * all at once, and clicks go to the InventoryController found among its parents.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventorySlot : MonoBehaviour {

    public GameObject LinkedObject;
    public Sprite LinkedObjectSprite;
    public Image Icon;
    public Image Selector;
    public Text text;
    public int itemCount;
    // Use this for initialization
    void Start () {
        itemCount = 0;
        Icon.gameObject.SetActive(false);
        Selector.gameObject.SetActive(false);
    }

    public bool IsEmpty()
    {
        return LinkedObjectSprite == null;
    }

    public void InsertItem(GameObject obj)
    {
        LinkedObject = obj;
        InventoryItem item = obj.GetComponent<InventoryItem>();
        LinkedObjectSprite = item.InventoryIcon;
        Icon.sprite = item.InventoryIcon;
        Icon.SetNativeSize();
        Icon.gameObject.SetActive(true);
        // Ordinary items arrive only in empty slots, so the count becomes 1.
        itemCount++;

        // Items with getSelected select this slot straight away through the normal click path.
        if(item.getSelected)
        {
            OnSlotClicked();
        }
    }
    public void InsertCollectibleItem(GameObject obj)
    {
        LinkedObject = obj;
        InventoryItem item = obj.GetComponent<InventoryItem>();
        LinkedObjectSprite = item.InventoryIcon;
        Icon.sprite = item.InventoryIcon;
        Icon.gameObject.SetActive(true);
        print("Inserted");
        // Each piece adds one, so with fullCount 3 the label reads 1/3, then 2/3, then 3/3.
        itemCount++;
        text.text = itemCount.ToString() + "/" + item.fullCount;
        if (item.getSelected)
        {
            OnSlotClicked();
        }
    }
    public void RemoveItem()
    {
        // Clears the whole stack whatever its count.
        itemCount = 0;
        text.text = string.Empty;
        LinkedObject = null;
        LinkedObjectSprite = null;
        Icon.gameObject.SetActive(false);
    }
     
    public void OnSlotClicked()
    {
        GetComponentInParent<InventoryController>().OnSlotClicked(this);
    }

    public void SetSelected(bool selected)
    {
        Selector.gameObject.SetActive(selected);
    }
}
