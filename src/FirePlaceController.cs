/*
 * Runs a six-well swap puzzle. Start copies the designed order, scrambles two pairs and registers
 * itself with each well. Clicks then select, deselect or swap wells, and every swap rechecks the
 * layout. CheckResult accepts either of two sample wells per position plus a fixed feather
 * direction for each, then toggles the lists, plays the sound and invokes OnPuzzleSolved.
 */
using System.Collections.Generic;
using UnityEngine;

public class FirePlaceController : MonoBehaviour {
	public List<InkWell> inkWells = new List<InkWell>();
	[SerializeField] private MethodCallback OnPuzzleSolved;
	public List<GameObject> toEnable = new List<GameObject>();
	public List<GameObject> toDisable = new List<GameObject>();
	public AudioClip sound;

	private InkWell _selectedInkWell;
	private List<InkWell> sample = new List<InkWell>();

	void Start () {
		// Must run before the swaps below, so sample keeps the unscrambled order that CheckResult
		// indexes into.
		sample.AddRange (inkWells);

		// Swaps wells 0↔2 and 3↔5 in the list and in the scene, so at least six wells are
		// required.
		Swap (inkWells [0], inkWells [2]);
		Swap (inkWells [3], inkWells [5]);

		foreach (var inkWell in inkWells)
			inkWell.controller = this;
	}
	
	void Update () {
	}

	/// <summary>
	/// Reuses SwapSelected for a scripted swap by setting the selection briefly and clearing it
	/// again.
	/// </summary>
	private void Swap(InkWell first, InkWell second) {
		_selectedInkWell = first;
		SwapSelected (second);
		_selectedInkWell = null;
	}

	private void SwapSelected(InkWell inkWell) {
		int index1 = inkWells.IndexOf (_selectedInkWell);
		int index2 = inkWells.IndexOf (inkWell);
		InkWell temp = inkWells [index1];
		inkWells [index1] = inkWells[index2];
		inkWells [index2] = temp;

		// The two wells trade x and z, while each keeps its own y height.
		Vector3 tempPos = _selectedInkWell.transform.position;
		tempPos.y = inkWell.transform.position.y;
		_selectedInkWell.transform.position = new Vector3 (inkWell.transform.position.x, _selectedInkWell.transform.position.y, inkWell.transform.position.z);
		inkWell.transform.position = tempPos;
	}

	public void OnInkWellClick(InkWell inkWell) {
		// A different second well swaps with the selection, and clicking the selected well
		// deselects it. Any other click selects.
		if (_selectedInkWell != null && _selectedInkWell != inkWell) {
			SwapSelected (inkWell);
			_selectedInkWell.Selector.SetActive (false);
			_selectedInkWell = null;
			CheckResult ();
		} else if (_selectedInkWell == inkWell) {
			_selectedInkWell.Selector.SetActive (false);
			_selectedInkWell = null;
		}
		else {
			_selectedInkWell = inkWell;
			_selectedInkWell.Selector.SetActive (true);
		}
	}

	public void CheckResult() {
		if ((inkWells [0] == sample [4] || inkWells [0] == sample [0]) && 
			(inkWells [1] == sample [1] || inkWells [1] == sample [5]) && 
			(inkWells [2] == sample [2] || inkWells [2] == sample [3]) &&
			(inkWells [3] == sample [3] || inkWells [3] == sample [2]) &&
			(inkWells [4] == sample [0] || inkWells [4] == sample [4]) &&
			(inkWells [5] == sample [5] || inkWells [5] == sample [1]) &&
			inkWells [0].CurrentPos == FeatherPos.Right && inkWells [1].CurrentPos == FeatherPos.Center && inkWells [2].CurrentPos == FeatherPos.Left
			&& inkWells[3].CurrentPos == FeatherPos.Center && inkWells [4].CurrentPos == FeatherPos.Left && inkWells [5].CurrentPos == FeatherPos.Left)
		{
			print ("Done");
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
}
