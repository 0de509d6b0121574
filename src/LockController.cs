/*
 * The puzzle counts as solved when every slot's sprite equals the answer sprite at the same index.
 */
using UnityEngine;

public class LockController : SwapPuzzleController {
    protected override bool Correct()
    {
        for (var i = 0; i < slots.Count; i++)
        {
            if (slots[i].GetSprite() != answer[i])
            {
                return false;
            }
        }
        return true;
    }
}
