using UnityEngine;

/// <summary>
/// Ends the run with the text Siin when any Head collides with this object.
/// </summary>
public class CollisionHeadGameOver : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public string Siin = "せっていされてぬ";

    void OnCollisionEnter2D(Collision2D c)
    {
        Head _head = c.gameObject.GetComponent<Head>();
        if (_head != null)
        {
            GameController.GameOvered(Siin);
            return;
        }
    }

}
