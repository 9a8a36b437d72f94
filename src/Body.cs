/*
 * Tracks whether the body rests on a Ground and ends the game with outOfScreenString once the body
 * leaves the trigger tagged LiveArea.
 */
using UnityEngine;

public class Body : MonoBehaviour
{
    bool _is_grounded;
    public bool is_grounded { get { return _is_grounded; } }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public string outOfScreenString = "画面外に　出てしまった";
    /// <summary>
    /// Subclasses can override this to react in their own way when the body leaves the screen.
    /// </summary>
    protected virtual void OutOfScreen()
    {
        GameController.GameOvered(outOfScreenString);
    }

    void OnTriggerExit2D(Collider2D c)
    {
        if (c.gameObject.tag == "LiveArea")
        {
            OutOfScreen();
            return;
        }
    }

    void OnCollisionEnter2D(Collision2D c)
    {
        Ground grnd = c.gameObject.GetComponent<Ground>();
        if (grnd)
        {
            // is_grounded is a single flag, not a count, so leaving any Ground clears it even
            // while another Ground is still touched.
            _is_grounded = true;
        }
    }

    void OnCollisionExit2D(Collision2D c)
    {
        Ground grnd = c.gameObject.GetComponent<Ground>();
        if (grnd)
        {
            _is_grounded = false;
        }
    }

}
