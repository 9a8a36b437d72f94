/*
 * Shows a pickup's name as a timed popup. Show sets the Text, turns this object and the shuchusen
 * object on, restarts the timer and plays this object's AudioSource, and Update hides both again
 * existTime seconds later. A second instance logs an error and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemEffect : MonoBehaviour {
	public SHuchusen shuchusen;
	private float _startTime;
	public float existTime = 2;
	private Text _text;
	private static ItemEffect instance = null;

	void Awake(){
		if (instance == null) {
			instance = this;
		}else{
			Debug.LogError ("Multi ItemEffect are instantiated.");
			Destroy (gameObject);
		}
		_text = GetComponent<Text> ();
	}

	void OnDestroy(){
		if (instance == this) {
			instance = null;
		}
	}

	void Start () {
		_startTime = Time.time;
		// Starts hidden, and Update does not run while inactive, so the timer only counts after a
		// Show.
		gameObject.SetActive (false);
		shuchusen.gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		if ((Time.time - _startTime) >= existTime) {
			Hide ();
		}		
	}

	public void Show(string str){
		_text.text = str;
		gameObject.SetActive (true);
		shuchusen.gameObject.SetActive (true);
		_startTime = Time.time;
		var as_ = GetComponent<AudioSource> ();
		as_.Play ();	
	}

	public void Hide(){
		gameObject.SetActive (false);	
		shuchusen.gameObject.SetActive (false);
	}
}
