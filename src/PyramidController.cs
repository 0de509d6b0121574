/*
 * Swap puzzle that is correct when each slot's sprite equals the answer sprite at the same index.
 */
using UnityEngine;

public class PyramidController : SwapPuzzleController {

    protected override bool Correct()
    {
        // Runs over answer.Count, so slots needs at least that many entries.
        for (int i = 0; i < answer.Count; i++)
        {
            if (answer[i] != slots[i].GetSprite())
            {
                return false;
            }
        }
        return true;
    }
}
