using UnityEngine;

/// <summary>
/// Marker component; Isiatamastone finds the floor by checking for it.
/// </summary>
public class Ground : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
