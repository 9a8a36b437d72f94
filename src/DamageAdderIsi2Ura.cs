using UnityEngine;

/// <summary>
/// Binds the generic damage adder to the stage 2 back-side group enum so Unity can attach it as a
/// concrete component.
/// </summary>
public class DamageAdderIsi2Ura : DamageAdder<DamageGroupIsi2Ura>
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
