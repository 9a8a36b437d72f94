using UnityEngine;
using UnityEngine.SceneManagement;

public class OmoteUraMove : MonoBehaviour {
	public bool OmoteToUra=true;
	// Use this for initialization
	void Start () {
		// Shown only once the ura_released pref is set to a non-zero value.
		if (PlayerPrefs.GetInt ("ura_released", 0) == 0) {
			gameObject.SetActive (false);
		} else {
			gameObject.SetActive (true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Either Shift key switches between the two title scenes.
		if (Input.GetKeyDown (KeyCode.LeftShift) || Input.GetKeyDown (KeyCode.RightShift)) {
			SceneManager.LoadScene (OmoteToUra ? "title_ura" : "title");
		}
	}
}
