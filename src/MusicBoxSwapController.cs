/*
 * Swap puzzle with two slot groups, slots and slots2, each with its own answer list. Swaps happen
 * only within one group, and Correct requires both groups to match their answers.
 */
using UnityEngine;
using System.Collections.Generic;

public class MusicBoxSwapController : SwapPuzzleController
{

    public List<SwapPuzzleSlot> slots2 = new List<SwapPuzzleSlot>();

    public List<Sprite> answer2 = new List<Sprite>();

    /// <summary>
    /// Links the slots2 group to this controller before running the base Start.
    /// </summary>
    protected override void Start()
    {
        foreach (var slot in slots2)
        {
            slot.controller = this;
        }
        base.Start();
    }

    protected override bool Correct()
    {
        for (int i = 0; i < answer.Count; i++)
        {
            if (answer[i] != slots[i].GetSprite())
            {
                return false;
            }
        }
        for (int i = 0; i < answer2.Count; i++)
        {
            if (answer2[i] != slots2[i].GetSprite())
            {
                return false;
            }
        }
        return true;
    }

    public override void OnSlotClicked(SwapPuzzleSlot slot)
    {
        // The selector copies both the position and the rotation of the clicked slot's swap
        // object.
        selector.transform.position = slot.swapObject.transform.position;
        selector.transform.rotation = slot.swapObject.transform.rotation;
        // A second, different slot swaps only when both slots are in the same group. A click in
        // the other group falls to the last branch and becomes the new selection.
        if (_selectedSlot != null && _selectedSlot != slot && (slots.Contains(_selectedSlot) && slots.Contains(slot) || slots2.Contains(_selectedSlot) && slots2.Contains(slot)))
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

}
