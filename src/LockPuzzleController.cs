/*
 * Runs a lock whose slots cycle through the states sprites on click. After each click it invokes
 * SlotClicked, then compares every slot with answer by index. On a full match it marks itself
 * solved, toggles the lists, plays the sound and invokes OnPuzzleSolved. Reset restores
 * startStates unless reset is off or the lock is solved.
 */
using System.Collections.Generic;
using UnityEngine;

public class LockPuzzleController : MonoBehaviour, IResetable {
	public List<LockPuzzleSlot> slots = new List<LockPuzzleSlot>();
	public List<Sprite> startStates = new List<Sprite>();
	public List<Sprite> states = new List<Sprite>();
	public List<GameObject> toEnable = new List<GameObject>();
	public List<GameObject> toDisable = new List<GameObject>();
	public List<Sprite> answer = new List<Sprite>();
	public bool reset;
	public AudioClip sound;
	protected bool solved;
	[SerializeField] protected MethodCallback OnPuzzleSolved;
	[SerializeField] protected MethodCallback SlotClicked;

	protected virtual void Start () {
		foreach (var slot in slots)
			slot.controller = this;
	}

	public virtual bool CheckResult() {
		for (int i = 0; i < slots.Count; i++) {
			if (slots [i].GetSprite () != answer [i])
				return false;
		}

		solved = true;
		print ("done!");
		return true;
	}

	public virtual void OnSlotClicked (LockPuzzleSlot slot) {
		// Steps to the next state and wraps from the last back to the first. A sprite that is not
		// in states has index -1, so it moves to states[0].
		if (states.IndexOf (slot.GetSprite ()) != states.Count - 1)
			slot.SetSprite (states [states.IndexOf (slot.GetSprite ()) + 1]);
		else
			slot.SetSprite (states [0]);

		SlotClicked.method.Invoke ();

		if (CheckResult ()) {
			foreach (var gameObj in toEnable) {
				gameObj.SetActive (true);
			}

			foreach (var gameObj in toDisable) {
				gameObj.SetActive (false);
			}

			if (sound != null)
				Singleton<SoundPull>.Instance.PlaySound (sound);
			
			OnPuzzleSolved.method.Invoke ();
		}
	}

	void Update () {
	}

	public virtual void Reset() {
		if (!reset || solved)
			return;

		for (int i = 0; i < slots.Count; i++)
			slots [i].SetSprite(startStates [i]);
	}
}
