/*
 * Rotating lock. Each slot click plays the rotate sound, rotates that slot's ring of sprites and
 * compares each slot's sprite with answer by index. On a match it toggles objects, plays the
 * sound, marks itself done and invokes the callback. Reset restores the numbers renderers to their
 * start sprites, but only while the puzzle is unsolved.
 */
using UnityEngine;
using System.Collections.Generic;

public class RotateLockController : MonoBehaviour, IResetable
{

    public AudioClip rotateSound;

    public AudioClip sound;

    public List<RotateLockSlot> slots = new List<RotateLockSlot>();

    public List<Sprite> answer = new List<Sprite>();

    public List<GameObject> toEnable = new List<GameObject>();
    public List<GameObject> toDisable = new List<GameObject>();
    public List<SpriteRenderer> numbers;

    public List<Sprite> startStates;
    [SerializeField]
    private MethodCallback OnPuzzleSolved;
    private bool done = false;
    // Use this for initialization
    void Start()
    {
        foreach (RotateLockSlot slot in slots)
        {
            slot.controller = this;
        }
    }

    private bool CheckResult()
    {
        // Loops over slots.Count, so answer needs an entry for every slot.
        for (int i = 0; i < slots.Count; i++)
        {
            if (slots[i].GetSprite() != answer[i])
            {
                return false;
            }
        }
        return true;
    }
    public void OnSlotClicked(RotateLockSlot slot)
    {
        if (rotateSound != null)
        {
            SoundPull.Instance.PlaySound(rotateSound);
        }
        // Rotates before checking, so the check sees the state after this click.
        slot.Rotate();
        if (CheckResult())
        {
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
            Debug.Log("Done!");
            // done stops Reset from undoing a solved lock.
            done = true;
            OnPuzzleSolved.method.Invoke();
        }

    }

    // Update is called once per frame
    void Update()
    {

    }

    
    public void Reset()
    {
        if (!done)
        {
            // Pairs numbers with startStates by index, so startStates needs at least as many
            // entries as numbers.
            for (int i = 0; i < numbers.Count; i++)
            {
                numbers[i].sprite = startStates[i];
            }
        }
        
    }
}
