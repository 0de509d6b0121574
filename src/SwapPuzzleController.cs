/*
 * Base controller for swap puzzles. Start gives every slot a back-reference to it. The first click
 * on a slot selects it and shows the selector over that slot's object; a click on another slot
 * swaps their objects and checks the result, and a second click on the same slot deselects it.
 * Correct always returns false here, so only subclasses can report a solved puzzle; when one does,
 * objects are toggled, the callback runs and the sound plays.
 */
using System.Collections.Generic;
using UnityEngine;

public class SwapPuzzleController : MonoBehaviour
{
    [SerializeField]
    private MethodCallback OnPuzzleSolved;

    public GameObject selector;

    public List<SwapPuzzleSlot> slots = new List<SwapPuzzleSlot>();
    public List<GameObject> toEnable = new List<GameObject>();
    public List<GameObject> toDisable = new List<GameObject>();

    public List<Sprite> answer = new List<Sprite>();

    public AudioClip sound;
    public AudioClip swapSound;

    /// <summary>
    /// Null while no slot is selected.
    /// </summary>
    protected SwapPuzzleSlot _selectedSlot;

    protected virtual void Start()
    {
        foreach (SwapPuzzleSlot slot in slots)
        {
            slot.controller = this;
        }
    }

    protected void SwapSelected(SwapPuzzleSlot slot)
    {
        _selectedSlot.Swap(slot);
    }

    public virtual void OnSlotClicked(SwapPuzzleSlot slot)
    {
        // The selector moves before the branch, including when it ends up hidden.
        selector.transform.position = slot.swapObject.transform.position;
        selector.transform.rotation = slot.swapObject.transform.rotation;
        if (_selectedSlot != null && _selectedSlot != slot)
        {
            SwapSelected(slot);
            selector.SetActive(false);
            _selectedSlot = null;
            CheckResult();
        }
        else if (_selectedSlot == slot)
        {
            selector.SetActive(false);
            _selectedSlot = null;
        }
        else
        {
            _selectedSlot = slot;
            selector.SetActive(true);
        }
    }

    protected virtual bool Correct()
    {
        return false;
    }

    protected void CheckResult()
    {
        // The swap sound plays on every swap, solved or not.
        if (swapSound != null)
        {
            SoundPull.Instance.PlaySound(swapSound);
        }
        if (!Correct())
        {
            return;
        }

        foreach (GameObject go in toEnable)
        {
            go.SetActive(true);
        }

        foreach (GameObject go in toDisable)
        {
            go.SetActive(false);
        }

        if (OnPuzzleSolved != null)
        {
            OnPuzzleSolved.method.Invoke();
        }

        if (sound != null)
        {
            SoundPull.Instance.PlaySound(sound);
        }
    }
}
