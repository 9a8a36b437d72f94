/*
 * Keeps one panel reachable through instance, hides it at Start, and Show later activates it with
 * the given text and score.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameOverPanel : MonoBehaviour {

	public Text siinString;
	public Text scoreString;
	
	public SHuchusen shuchusen;

	public static GameOverPanel instance = null;
	private void Awake ()
	{
		if (instance == null)
		{
			instance = this;
		}
		else
		{
			Debug.LogError ("Multi GameOverPanel are instantiated.");
			Destroy (gameObject);
		}
	}

	private void OnDestroy ()
	{
		// Only the registered panel clears instance, so a destroyed duplicate leaves the first one
		// registered.
		if (instance == this)
		{
			instance = null;
		}
	}

	private void Start(){
		gameObject.SetActive (false);
	}

	public void Show(string siin, int score, bool is_high_score){
		gameObject.SetActive (true);
		siinString.text = siin;
		scoreString.text = MyUtility.ConvertHalfWordNumberToHullWordNumber(score.ToString ());
		shuchusen.gameObject.SetActive(true);
	}

}
