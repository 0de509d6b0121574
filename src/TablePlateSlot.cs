using UnityEngine;

public class TablePlateSlot : SwapPuzzleSlot {
	public override void Swap(SwapPuzzleSlot slot) {
		SwapPuzzleSlot temp = new SwapPuzzleSlot ();
		temp.swapObject = this.swapObject;
		Vector3 tempPos = slot.swapObject.transform.position;
		Quaternion tempRotation = slot.swapObject.transform.rotation;
		this.swapObject = slot.swapObject;
		this.swapObject.transform.position = temp.swapObject.transform.position;
		this.swapObject.transform.rotation = temp.swapObject.transform.rotation;
		slot.swapObject = temp.swapObject;
		slot.swapObject.transform.position = tempPos;
		slot.swapObject.transform.rotation = tempRotation;
	}
}
