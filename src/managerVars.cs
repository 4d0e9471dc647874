/*
 * Asset data: an array of Color32 values and an array of words.
 */
using UnityEngine;

public class managerVars : ScriptableObject {
	public Color32[] randomColor;
	public words[] roomWords;
}
