/*
 * Adds nothing to SwapPuzzleSlot and exists only as its own component type.
 */
using UnityEngine;

public class LockSlot : SwapPuzzleSlot
{
}
