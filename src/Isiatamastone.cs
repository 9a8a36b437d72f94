using UnityEngine;

public class Isiatamastone : MonoBehaviour
{
    public GameObject explosionPrefab;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Touching anything without a Ground component is ignored; on ground it leaves an explosion
    /// and destroys itself.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D c)
    {
        Ground g = c.gameObject.GetComponent<Ground>();
        if(g)
        {
            Instantiate(explosionPrefab, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }
}
