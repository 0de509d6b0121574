/*
 * Runs a row of LockerSlots that share one states sprite list. On each click the slot advances its
 * own sprites, then the slot sprites are compared with answer. On a match it toggles objects,
 * plays the sound and invokes OnPuzzleSolved if one is assigned. Start gives every slot its
 * controller reference.
 */
using System.Collections.Generic;
using UnityEngine;

public class LockerController : MonoBehaviour, IResetable
{
    public List<LockerSlot> slots;
    public List<Sprite> states;
    public List<Sprite> answer;
    public AudioClip sound;
    public List<GameObject> toEnable = new List<GameObject>();
    public List<GameObject> toDisable = new List<GameObject>();

    [SerializeField]
    private MethodCallback OnPuzzleSolved;

    void Start()
    {
        foreach (LockerSlot slot in slots)
        {
            slot.controller = this;
        }
    }

    void Update()
    {

    }

    public void OnSlotClicked(LockerSlot slot)
    {
        slot.OnSlotClick();
        CheckAnswer();
    }

    private void CheckAnswer()
    {
        // The loop runs over answer's count and pairs answer[i] with slots[i], so slots past the
        // end of answer are not checked.
        for (int i = 0; i < answer.Count; i++)
        {
            if (answer[i] != slots[i].spriteRenderer.sprite)
            {
                return;
            }
        }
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

        if (OnPuzzleSolved != null)
        {
            OnPuzzleSolved.method.Invoke();
        }
    }

    public void Reset()
    {
        foreach (var slot in slots)
        {
            // Every slot returns to states[0], whether or not the answer was reached. Related
            // renderers are not touched here.
            slot.spriteRenderer.sprite = states[0];
        }
    }
}
