using UnityEngine;

/// <summary>
/// Holds references to the background colour panel and city scenery.
/// </summary>
public class BackGround : MonoBehaviour {

    public GameObject BackGroundColorPanel;

    public GameObject cityBackGround;

	// Use this for initialization
	void Awake () {
	
	}

    void Start()
    {

    }

	// Update is called once per frame
	void Update () {
	
	}

}
