/*
 * When this object is destroyed, asks GameController to multiply the score by ratio.
 */
using UnityEngine;

public class ScoreMultiplerOnDestroy : MonoBehaviour {
	public float ratio = 2.0f;
	void OnDestroy(){
		GameController.MultipleScore (ratio);
	}
}
