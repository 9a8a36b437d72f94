using UnityEngine;

/// <summary>
/// Binds the generic DamageAdder to DamageGroupIsichan2Omote.
/// </summary>
public class DamageAdderIsichan2Omote : DamageAdder<DamageGroupIsichan2Omote>
{
}
