/*
 * Runs a magnet swap puzzle. Start registers the controller with each slot. Clicks select,
 * deselect or swap magnets under a selector, and each swap checks whether five fixed pairs of
 * slots hold matching colors. When they do, it toggles the lists and plays the sound.
 */
using System.Collections.Generic;
using UnityEngine;

public class MagnetPuzzleController : MonoBehaviour {
	public GameObject selector;
	public List<MagnetSlot> magnetSlots = new List<MagnetSlot>();
	public List<GameObject> toEnable = new List<GameObject>();
	public List<GameObject> toDisable = new List<GameObject>();
	public List<Sprite> answer = new List<Sprite>();
	public AudioClip sound;

	private MagnetSlot _selectedSlot;

	void Start () {
		foreach (var slot in magnetSlots)
			slot.controller = this;
	}

	private void SwapSelected(MagnetSlot slot) {
		_selectedSlot.Swap (slot);
	}

	void Update () {
	}

	public void OnSlotClicked(MagnetSlot slot) {
		// The selector moves on every click, including one that swaps or deselects and then hides
		// it.
		selector.transform.position = slot.transform.position;

		if (_selectedSlot != null && _selectedSlot != slot) {
			SwapSelected (slot);
			selector.SetActive (false);
			_selectedSlot = null;
			CheckResult ();
		} else if (_selectedSlot == slot) {
			selector.SetActive (false);
			_selectedSlot = null;
		}
		else {
			_selectedSlot = slot;
			selector.SetActive (true);
		}
	}

	private bool Correct() {
		// Pairs 0–8, 1–5, 2–9, 3–6 and 4–7 must share a color, so at least ten slots are required.
		if (magnetSlots [0].currentColor != magnetSlots [8].currentColor)
			return false;
		
		if (magnetSlots [1].currentColor != magnetSlots [5].currentColor)
			return false;
		
		if (magnetSlots [2].currentColor != magnetSlots [9].currentColor)
			return false;
		
		if (magnetSlots [3].currentColor != magnetSlots [6].currentColor)
			return false;
		
		if (magnetSlots [4].currentColor != magnetSlots [7].currentColor)
			return false;

		return true;
	}

	private void CheckResult() {
		if (Correct ()) {
			foreach (var gameObj in toEnable) {
				gameObj.SetActive (true);
			}

			foreach (var gameObj in toDisable) {
				gameObj.SetActive (false);
			}

			if (sound != null)
				Singleton<SoundPull>.Instance.PlaySound (sound);
			
			print ("Done!");
		}
	}
}
