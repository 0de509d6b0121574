/*
 * Asset holding the list of levels in order; it can be created from the editor's asset menu.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "Data", menuName = "LevelList", order = 1)]
public class LevelInfo : ScriptableObject {
	public List<Level> Levels = new List<Level>();
}
