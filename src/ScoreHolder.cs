/*
 * Holds an integer score on its GameObject, starting at 0.
 */
using UnityEngine;

public class ScoreHolder : MonoBehaviour {
	public int score=0;
}
