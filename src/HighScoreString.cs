/*
 * Rewrites the label every frame with GameController.highScore in full-width digits, so a new
 * value shows at once.
 */
using UnityEngine;
using UnityEngine.UI;


public class HighScoreString : MonoBehaviour {

	private Text _text;

	private void Awake(){
		_text = GetComponent<Text> ();
	}

	private void Update () {
		_text.text = "ハイスコア" + MyUtility.ConvertHalfWordNumberToHullWordNumber (GameController.highScore.ToString ());
	}
}
