using UnityEngine;

/// <summary>
/// Only empty handlers; it does nothing at runtime.
/// </summary>
public class TopWall : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D c)
    {

    }
}
