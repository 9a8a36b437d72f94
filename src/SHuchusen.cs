/*
 * Pulses its own scale between 1 and 1.25 every four frames; a second instance logs an error and
 * destroys itself.
 */
using UnityEngine;

public class SHuchusen : MonoBehaviour {
	private static SHuchusen instance = null;
	void Awake(){
		if (instance == null) {
			instance = this;
		} else {
			Debug.LogError ("Multi Shuchusen are instantiated.");
			Destroy (gameObject);
		}
	}

	void OnDestroy(){
		if (instance == this) {
			instance = null;
		}
	}

	// Use this for initialization
	void Start () {

	}

	private int _frameCounter =0;
	
	// Update is called once per frame
	void Update () {
		// Integer division maps frames 0–3 to 0 and frames 4–7 to 1, so the scale flips every four
		// frames.
		if ((_frameCounter / 4) % 2 == 0) {
			transform.localScale = new Vector3 (1f, 1f, 1f);
		} else {
			transform.localScale = new Vector3 (1f, 1f, 1f) * 1.25f;
		}
		_frameCounter++;
	}
}
