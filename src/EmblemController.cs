/*
 * Solves the swap puzzle when each slot's sprite equals the answer sprite at the same index.
 */
using UnityEngine;

public class EmblemController : SwapPuzzleController {
	protected override bool Correct() {
		for (int i = 0; i < slots.Count; i++) {
			if (slots [i].GetSprite () != answer [i])
				return false;
		}

		print ("done");

		return true;
	}
}
