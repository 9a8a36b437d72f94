/*
 * Shows a stored PlayerPrefs score once at Start: the high score, or the low score when uraFlag is
 * set.
 */
using UnityEngine;
using UnityEngine.UI;


public class HighScoreShower : MonoBehaviour {
	public bool uraFlag;
	private Text _text;
	private void Awake(){
		_text = GetComponent<Text> ();
	}
		
	private void Start () {
		string temp;
		if (!uraFlag) {
			temp = PlayerPrefs.GetInt ("high_score", 0).ToString ();
		}else{
			temp = PlayerPrefs.GetInt ("low_score",0).ToString();
		}
		// Each ASCII digit is swapped for its full-width form, so 120 becomes １２０, and a missing
		// key shows ０.
		temp = temp.Replace ("0", "０");
		temp = temp.Replace ("1", "１");
		temp = temp.Replace ("2", "２");
		temp = temp.Replace ("3", "３");
		temp = temp.Replace ("4", "４");
		temp = temp.Replace ("5", "５");
		temp = temp.Replace ("6", "６");
		temp = temp.Replace ("7", "７");
		temp = temp.Replace ("8", "８");
		temp = temp.Replace ("9", "９");
		_text.text = "ハイスコア " + temp;
	}

	private void Update () {
	}

}
