using UnityEngine;

/// <summary>
/// Concrete receiver for DamageGroupIsi2Ura, needed because Unity cannot attach an open generic
/// component.
/// </summary>
public class DamageReceiverIsi2Ura : DamageReceiver<DamageGroupIsi2Ura>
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
