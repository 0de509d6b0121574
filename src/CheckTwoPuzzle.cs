/*
 * Checks two lock puzzles as a pair. For each slot index, both puzzles must show sprites that sit
 * at the same position in their own answer lists, and no position may repeat. On success it
 * toggles objects, plays the sound and invokes the serialized callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class CheckTwoPuzzle : MonoBehaviour {

    public LockPuzzleController first;
    public LockPuzzleController second;

    public GameObject[] toEnable;
    public GameObject[] toDisable;

    public AudioClip sound;

    [SerializeField]
    private MethodCallback OnPuzzlesSolved;
    void Start()
    {

    }

    void Update()
    {

    }

    public void Check()
    {
        List<int> tempList = new List<int>();
        // Loops over first's slot count, so second needs at least as many slots.
        for (int i = 0; i < first.slots.Count; i++)
        {
            int firstIndex = first.answer.IndexOf(first.slots[i].GetSprite());
            
            // A sprite that isn't in the answer list ends the check with no effect.
            if(firstIndex == -1)
            {
                return;
            }

            int secondIndex = second.answer.IndexOf(second.slots[i].GetSprite());
            if (secondIndex == -1)
            {
                return;
            }

            if (firstIndex != secondIndex)
            {
                return;
            }
            // tempList holds the answer positions already matched. For example, if slots 0 and 1
            // both map to position 2, the check stops at slot 1, so each position counts once.
            if(tempList.IndexOf(firstIndex) != -1)
            {
                return;
            }
            tempList.Add(firstIndex);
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
        OnPuzzlesSolved.method.Invoke();

    }
}
