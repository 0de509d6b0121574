/*
 * Reveals a reward once every object in states is active. CheckResult stops at the first inactive
 * one; otherwise it enables toEnable, disables toDisable and plays the optional sound. An empty
 * states list passes at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class BustController : MonoBehaviour {
	public List<GameObject> states;
	public List<GameObject> toEnable = new List<GameObject>();
	public List<GameObject> toDisable = new List<GameObject>();
	public AudioClip sound;

	public void CheckResult() {
		foreach (var gameObj in states) {
			if (gameObj.activeSelf == false)
				return;
		}

		foreach (var gameObj in toEnable) {
			gameObj.SetActive (true);
		}

		foreach (var gameObj in toDisable) {
			gameObj.SetActive (false);
		}

		if (sound != null)
			Singleton<SoundPull>.Instance.PlaySound (sound);
	}
}
