using UnityEngine;

public class Skywall : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Requires a DamageAdderIsi2Ura on the same object, or this line throws a null reference.
        DamageAdderIsi2Ura da = GetComponent<DamageAdderIsi2Ura>();
        da.OnDamageAdded += OnDamageAdded;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Scores every hit that matches a group, whether or not the target was destroyed; targets
    /// without ScoreHolder give nothing.
    /// </summary>
    private void OnDamageAdded(GameObject go, DamageGroupIsi2Ura[] group, bool is_destroyed)
    {
        ScoreHolder scoreHolder = go.GetComponent<ScoreHolder>();
        if(scoreHolder)
        {
            GameController.AddScore(scoreHolder.score);
        }
    }
}
