/*
 * Swaps the objects of two slots by exchanging their world positions and rotations, so each object
 * takes the other's former pose.
 */
using UnityEngine;

public class TablePlateSlot : SwapPuzzleSlot {
	public override void Swap(SwapPuzzleSlot slot) {
		GameObject tempObject = this.swapObject;
		Vector3 tempPos = slot.swapObject.transform.position;
		Quaternion tempRotation = slot.swapObject.transform.rotation;
		this.swapObject = slot.swapObject;
		this.swapObject.transform.position = tempObject.transform.position;
		this.swapObject.transform.rotation = tempObject.transform.rotation;
		slot.swapObject = tempObject;
		slot.swapObject.transform.position = tempPos;
		slot.swapObject.transform.rotation = tempRotation;
	}
}
