/*
 * Moon-swapping puzzle. Clicking a MoonSlot selects it, clicking a different slot swaps their
 * moons, and clicking the selected slot again deselects it. After each swap, the moon sprites are
 * compared with answer by index. On a full match it toggles objects, plays the sound and invokes
 * the callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoonPuzzleController : MonoBehaviour {

    public List<MoonSlot> moonSlots = new List<MoonSlot>();

    public GameObject selector;

    public List<GameObject> toEnable = new List<GameObject>();
    public List<GameObject> toDisable = new List<GameObject>();

    public List<Sprite> answer = new List<Sprite>();

    public AudioClip sound;
    public MethodCallback OnPuzzleSolved;

    private MoonSlot _selectedSlot;
    void Start () {
        // Links each slot to this controller so its clicks reach OnSlotClicked.
        foreach (var slot in moonSlots)
        {
            slot.controller = this;
        }
	}

    private void SwapSelected(MoonSlot slot)
    {
        _selectedSlot.Swap(slot);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnSlotClicked(MoonSlot slot)
    {
        // The selector moves to every clicked slot, even when this click deselects and hides it.
        selector.transform.position = slot.transform.position;
        // A second, different slot completes a pair: swap, clear the selection, then check.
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

    private void CheckResult()
    {
        // Only the first answer.Count slots are compared, so moonSlots must be at least that long.
        for (int i = 0; i < answer.Count; i++)
        {
            if (answer[i] != moonSlots[i].GetMoonSprite())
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

        if (sound != null)
        {
            SoundPull.Instance.PlaySound(sound);
        }
        OnPuzzleSolved.method.Invoke();
        Debug.Log("Done!");
    }
}
