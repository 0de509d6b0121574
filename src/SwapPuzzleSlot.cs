/*
 * A clickable slot that holds one swapObject and keeps it placed on the slot's own position. A
 * click plays the sound and reports the slot to its controller. Swap exchanges two slots' objects
 * and moves each one onto its new slot.
 */
using UnityEngine;

public class SwapPuzzleSlot : MonoBehaviour
{
    [HideInInspector]
    public SwapPuzzleController controller;

    public GameObject swapObject;
    public AudioClip sound;

    public Sprite GetSprite()
    {
        // Reads the object now in the slot, so after swaps it reflects the current arrangement.
        return swapObject.GetComponent<SpriteRenderer>().sprite;
    }

    public virtual void Swap(SwapPuzzleSlot slot)
    {
        GameObject tempObject = this.swapObject;
        this.swapObject = slot.swapObject;
        this.swapObject.transform.position = this.transform.position;

        slot.swapObject = tempObject;
        slot.swapObject.transform.position = slot.transform.position;
    }

    protected virtual void Start()
    {
        swapObject.transform.position = this.transform.position;
    }

    void OnMouseDown()
    {
        if (UIClick.IsPointerOverUIObject()) return;

        if (sound != null)
        {
            SoundPull.Instance.PlaySound(sound);
        }

        controller.OnSlotClicked(this);
    }
}
