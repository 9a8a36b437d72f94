using UnityEngine;

public class ScoreString : MonoBehaviour {

	UnityEngine.UI.Text _text;

	void Awake(){
		// Cached once; Update dereferences it, so a Text component is required.
		_text = GetComponent<UnityEngine.UI.Text>();
	}

	// Update is called once per frame
	void Update () {
		_text.text = "スコア" + MyUtility.ConvertHalfWordNumberToHullWordNumber(GameController.score.ToString());
	}
}
