/*
 * Drill puzzle. Awake links every DrillSlot to this controller, and each slot click advances that
 * slot's state. When every state equals answer at its index, it toggles objects, plays the sound
 * and invokes the callback if one is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class DrillController : MonoBehaviour {

    public List<DrillSlot> slots;

    public List<int> answer;


    public GameObject[] toEnable;
    public GameObject[] toDisable;

    public AudioClip sound;
    [SerializeField]
    private MethodCallback OnPuzzleSolved;

    void Awake()
    {
        // This runs in Awake so each slot has its controller before any click can arrive.
        foreach (var slot in slots)
        {
            slot.controller = this;
        }
    }

    public void onSlotClicked(DrillSlot slot)
    {
        slot.ChangeState();

        // Compares over answer.Count, so slots needs that many entries. The first mismatch returns
        // silently.
        for (int i = 0; i < answer.Count; i++)
        {
            if (answer[i] != slots[i].state)
            {
                return;
            }
        }

        foreach (GameObject g in toEnable)
        {
            g.SetActive(true);
        }
        foreach (GameObject g in toDisable)
        {
            g.SetActive(false);
        }

        if(sound != null)
        {
            SoundPull.Instance.PlaySound(sound);
        }
        if (OnPuzzleSolved != null)
        {
            OnPuzzleSolved.method.Invoke();
        }
    }
}
