/*
 * Completes a collection once no collectible is left in the watched state. Result checks that none
 * has activeSelf equal to checkEnabled, and CheckLast then toggles both lists, plays the optional
 * sound and invokes OnLast.
 */
using System.Collections.Generic;
using UnityEngine;

public class CheckLastElement : MonoBehaviour {
	public List<GameObject> collectibles;
	public List<GameObject> toEnable = new List<GameObject>();
	public List<GameObject> toDisable = new List<GameObject>();
	public AudioClip sound;
	public bool checkEnabled = true;
	[SerializeField] private MethodCallback OnLast;

	/// <summary>
	/// Virtual, so subclasses may replace the test. With checkEnabled true it passes only when
	/// every collectible is inactive, and an empty list passes.
	/// </summary>
	protected virtual bool Result() {
		foreach (var gameObj in collectibles)
			if (gameObj.activeSelf == checkEnabled)
				return false;

		return true;
	}

	public void CheckLast() {
		if (Result ()) {
			foreach (var gameObj in toEnable) {
				gameObj.SetActive (true);
			}

			foreach (var gameObj in toDisable) {
				gameObj.SetActive (false);
			}

			if (sound != null)
				Singleton<SoundPull>.Instance.PlaySound (sound);

			OnLast.method.Invoke ();
		}
	}
}
