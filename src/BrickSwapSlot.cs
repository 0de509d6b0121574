/*
 * Swap slot whose empty Start override doesn't call base.Start, so the base start-up never runs
 * for it.
 */
using UnityEngine;

public class BrickSwapSlot : SwapPuzzleSlot {

    protected override void Start()
    {

    }
}
