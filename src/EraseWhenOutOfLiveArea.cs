/*
 * Destroys its own object as soon as it leaves the trigger tagged LiveArea.
 */
using UnityEngine;

public class EraseWhenOutOfLiveArea : MonoBehaviour {
    void OnTriggerExit2D(Collider2D c)
    {
        if (c.gameObject.tag == "LiveArea")
        {
            Destroy(this.gameObject);
            return;
        }
    }
}
