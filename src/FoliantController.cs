/*
 * Runs a tile-matching puzzle. Start deals each tile a distinct random color-and-letter pairing
 * and places it at its anchor. Clicks select, deselect or swap tiles, and each swap reruns two
 * checks. Both checks compare the four CorrectFoliants tiles with answer sprites, the first
 * against entries 0–3 and the second against entries 4–7. Each check resets its own object group
 * and shows success only on a full match.
 */
using System.Collections.Generic;
using UnityEngine;

public class FoliantController : MonoBehaviour {
	private struct SpritePair {
		public Sprite color;
		public Sprite letter;
	}

	public GameObject Selector;
	private Foliant _SelectedFoliant;

	public List<GameObject> toEnable1 = new List<GameObject>();
	public List<GameObject> toDisable1 = new List<GameObject>();
	public List<GameObject> toEnable2 = new List<GameObject>();
	public List<GameObject> toDisable2 = new List<GameObject>();
	public List<Sprite> letterAnswer = new List<Sprite>();
	public List<Sprite> colorAnswer = new List<Sprite>();
	public AudioClip sound;

	public List<Foliant> CorrectFoliants = new List<Foliant> ();
	public List<Foliant> foliants = new List<Foliant>();
	public List<GameObject> letters = new List<GameObject> ();
	public List<GameObject> colors = new List<GameObject>();
	public List<Transform> transes = new List<Transform> ();
	public List<Sprite> combColor = new List<Sprite> ();
	public List<Sprite> combLetter = new List<Sprite> ();

	void Start () {
		// The Cartesian product of combColor and combLetter: with 3 colors and 4 letters it holds
		// 12 pairs.
		List<SpritePair> allComb = new List<SpritePair> ();
		foreach (var color in combColor) {
			foreach (var letter in combLetter) {
				SpritePair temp;
				temp.color = color;
				temp.letter = letter;
				allComb.Add (temp);
			}
		}

		for (int i = 0; i < foliants.Count; i++) {
			// Removing each picked pair keeps pairings unique across tiles. There must be at least
			// as many pairs, letters, colors and anchors as foliants.
			int index = Random.Range (0, allComb.Count);
			letters [i].GetComponent<SpriteRenderer> ().sprite = allComb[index].letter;
			colors [i].GetComponent<SpriteRenderer> ().sprite = allComb[index].color;
			allComb.RemoveAt (index);

			foliants [i].SetController (this);
			foliants [i].SetColor (colors[i]);
			foliants [i].SetLetter (letters[i]);
			foliants [i].SetTrans (transes[i]);
		}
	}

	private void Derandom() {
		if (CorrectFoliants [0].GetLetter () == letterAnswer [0] && CorrectFoliants [0].GetColor () == colorAnswer [0])
			Foliant.Swap (CorrectFoliants [0], foliants [0]);
		if (CorrectFoliants [1].GetLetter () == letterAnswer [1] && CorrectFoliants [1].GetColor () == colorAnswer [1])
			Foliant.Swap (CorrectFoliants [1], foliants [1]);
		if (CorrectFoliants [2].GetLetter () == letterAnswer [2] && CorrectFoliants [2].GetColor () == colorAnswer [2])
			Foliant.Swap (CorrectFoliants [2], foliants [2]);
		if (CorrectFoliants [3].GetLetter () == letterAnswer [3] && CorrectFoliants [3].GetColor () == colorAnswer [3])
			Foliant.Swap (CorrectFoliants [3], foliants [3]);
	}

	private void CheckResult1() {
		// Plays on every swap, before the result is known.
		if (sound != null)
			Singleton<SoundPull>.Instance.PlaySound (sound);

		// Puts the group into its failure state first, so a swap that breaks a solved row hides
		// its success objects again.
		foreach (var obj in toDisable1)
			obj.SetActive (true);
			
		foreach (var obj in toEnable1)
			obj.SetActive (false);
		
		// Returns at the first mismatch, which leaves the failure state in place.
		for (int i = 0; i < 4; i++) {
			if (CorrectFoliants [i].GetLetter () != letterAnswer [i])
				return;
			
			if (CorrectFoliants [i].GetColor () != colorAnswer [i])
				return;
		}

		foreach (var obj in toEnable1)
			obj.SetActive (true);

		foreach (var obj in toDisable1)
			obj.SetActive (false);
	}

	private void CheckResult2() {
		foreach (var obj in toDisable2)
			obj.SetActive (true);
		
		foreach (var obj in toEnable2)
			obj.SetActive (false);
		
		for (int i = 0; i < 4; i++) {
			// Offset by 4, so the same four tiles are checked against the second half of the
			// answers. letterAnswer and colorAnswer therefore need eight entries.
			if (CorrectFoliants [i].GetLetter () != letterAnswer [i + 4])
				return;
			
			if (CorrectFoliants [i].GetColor () != colorAnswer [i + 4])
				return;
		}

		foreach (var obj in toEnable2)
			obj.SetActive (true);

		foreach (var obj in toDisable2)
			obj.SetActive (false);
	}

	private void Swap(Foliant foliant) {
		Foliant.Swap (_SelectedFoliant, foliant);
		CheckResult1 ();
		CheckResult2 ();
	}

	public void OnFoliantClick(Foliant foliant) {
		// A different second tile swaps with the selection, and the same tile deselects it.
		// Otherwise the selector moves onto the clicked tile.
		if (_SelectedFoliant != null && _SelectedFoliant != foliant) {
			Swap (foliant);
			Selector.SetActive (false);
			_SelectedFoliant = null;
		} else if (_SelectedFoliant == foliant) {
			Selector.SetActive (false);
			_SelectedFoliant = null;
		}
		else {
			_SelectedFoliant = foliant;
			Selector.transform.position = foliant.transform.position;
			Selector.SetActive (true);
		}
	}

	void Update () {
	}
}
