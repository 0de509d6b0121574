/*
 * Extends a lock puzzle with three extra slot groups, each with its own start sprites, cycle of
 * state sprites and answer sprites. A click moves the slot's sprite to the next sprite in
 * whichever state list holds it, wrapping at the end, then fires SlotClicked. It then checks every
 * group against its answer, and a full match toggles objects, plays the sound and fires
 * OnPuzzleSolved. Start links the extra slots to this controller after base setup. Reset restores
 * start sprites only when reset is set and the puzzle is unsolved.
 */
using UnityEngine;
using System.Collections.Generic;

public class LockWithLetterController : LockPuzzleController
{
    [Header("Letter 1")]
    public List<LockPuzzleSlot> slotsLetter1 = new List<LockPuzzleSlot>();
    public List<Sprite> startStatesLetter1 = new List<Sprite>();
    public List<Sprite> statesLetter1 = new List<Sprite>();
    public List<Sprite> answerLetter1 = new List<Sprite>();

    [Header("Letter 2")]
    public List<LockPuzzleSlot> slotsLetter2 = new List<LockPuzzleSlot>();
    public List<Sprite> startStatesLetter2 = new List<Sprite>();
    public List<Sprite> statesLetter2 = new List<Sprite>();
    public List<Sprite> answerLetter2 = new List<Sprite>();

    [Header("Letter 3")]
    public List<LockPuzzleSlot> slotsLetter3 = new List<LockPuzzleSlot>();
    public List<Sprite> startStatesLetter3 = new List<Sprite>();
    public List<Sprite> statesLetter3 = new List<Sprite>();
    public List<Sprite> answerLetter3 = new List<Sprite>();

    protected override void Start()
    {
        base.Start();

        foreach (LockPuzzleSlot slot in slotsLetter1)
        {
            slot.controller = this;
        }

        foreach (LockPuzzleSlot slot in slotsLetter2)
        {
            slot.controller = this;
        }

        foreach (LockPuzzleSlot slot in slotsLetter3)
        {
            slot.controller = this;
        }
    }

    public override void OnSlotClicked(LockPuzzleSlot slot)
    {
        // The owning list is the first one containing the sprite, checked as base states, then
        // letter 1, 2 and 3. A sprite shared by two lists therefore cycles within the earlier one.
        List<Sprite> currentStates = null;
        if (states.IndexOf(slot.GetSprite()) != -1)
        {
            currentStates = states;
        }
        else if (statesLetter1.IndexOf(slot.GetSprite()) != -1)
        {
            currentStates = statesLetter1;
        }
        else if (statesLetter2.IndexOf(slot.GetSprite()) != -1)
        {
            currentStates = statesLetter2;
        }
        else if (statesLetter3.IndexOf(slot.GetSprite()) != -1)
        {
            currentStates = statesLetter3;
        }

        int index = currentStates.IndexOf(slot.GetSprite());
        // Example: with four states, a slot on index 3 wraps to index 0, and one on index 1 moves
        // to index 2.
        if (index != currentStates.Count - 1)
        {
            slot.SetSprite(currentStates[currentStates.IndexOf(slot.GetSprite()) + 1]);
        }
        else
        {
            slot.SetSprite(currentStates[0]);
        }

        // SlotClicked fires on every click, before the result check.
        SlotClicked.method.Invoke();

        // The check sees the clicked slot's new sprite, because it runs after SetSprite.
        if (CheckResult())
        {
            foreach (var obj in toEnable)
            {
                obj.SetActive(true);
            }
            foreach (var obj in toDisable)
            {
                obj.SetActive(false);
            }

            if (sound != null)
            {
                Singleton<SoundPull>.Instance.PlaySound(sound);
            }

            OnPuzzleSolved.method.Invoke();
        }
    }

    public override bool CheckResult()
    {
        // Each group is compared index by index with its own answer list. The first mismatch
        // returns false without touching solved.
        for (var i = 0; i < slots.Count; i++)
        {
            if (slots[i].GetSprite() != answer[i])
            {
                return false;
            }
        }
        for (var i = 0; i < slotsLetter1.Count; i++) {
            if (slotsLetter1[i].GetSprite() != answerLetter1[i])
            {
                return false;
            }
        }
        for (var i = 0; i < slotsLetter2.Count; i++)
        {
            if (slotsLetter2[i].GetSprite() != answerLetter2[i])
            {
                return false;
            }
        }
        for (var i = 0; i < slotsLetter3.Count; i++)
        {
            if (slotsLetter3[i].GetSprite() != answerLetter3[i])
            {
                return false;
            }
        }
        // solved is set as a side effect of a full match, which later makes Reset leave the
        // sprites alone.
        solved = true;
        print("done!");
        return true;
    }

    public override void Reset()
    {
        // Both conditions must hold. Each slot returns to the start sprite at its own index in the
        // matching start list.
        if (reset && !solved) {
            for (var i = 0; i < slots.Count; i++)
            {
                slots[i].SetSprite(startStates[i]);
            }
            for (var i = 0; i < slotsLetter1.Count; i++)
            {
                slotsLetter1[i].SetSprite(startStatesLetter1[i]);
            }
            for (var i = 0; i < slotsLetter2.Count; i++)
            {
                slotsLetter2[i].SetSprite(startStatesLetter2[i]);
            }
            for (var i = 0; i < slotsLetter3.Count; i++)
            {
                slotsLetter3[i].SetSprite(startStatesLetter3[i]);
            }
        }
    }
}
