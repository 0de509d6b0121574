/*
 * A slot holding one magnet object and its color. Start snaps the magnet onto the slot. Swap
 * trades magnet and color with another slot and moves each magnet onto its new slot's position.
 * Clicks outside UI play the optional sound and go to the controller.
 */
using UnityEngine;

public class MagnetSlot : MonoBehaviour {
	[HideInInspector]
	public MagnetPuzzleController controller;
	public GameObject magnet;
	public MagnetColor currentColor;
	public AudioClip sound;

	public Sprite GetSprite() {
		return magnet.GetComponent<SpriteRenderer> ().sprite;
	}

	public void Swap(MagnetSlot slot) {
		GameObject tempMagnet = this.magnet;
		MagnetColor tempColor = this.currentColor;
		this.magnet = slot.magnet;
		this.currentColor = slot.currentColor;
		this.magnet.transform.position = transform.position;

		slot.magnet = tempMagnet;
		slot.currentColor = tempColor;
		slot.magnet.transform.position = slot.transform.position;
	}

	void Start () {
		magnet.transform.position = transform.position;
	}
	
	void Update () {
	}

	void OnMouseDown() {
		if (UIClick.IsPointerOverUIObject ())
			return;

		if (sound != null)
			Singleton<SoundPull>.Instance.PlaySound (sound);

		controller.OnSlotClicked (this);
	}

	public enum MagnetColor
	{
		Blue,
		Green,
		Red,
		Violet,
		Yellow
	}
}
