using UnityEngine;

/// <summary>
/// Damage groups shared by the adder and receiver types below.
/// </summary>
public enum DamageGroupIsichan2Omote
{
	Body = 0,
}

/// <summary>
/// Binds the generic DamageAdder to the group enum above.
/// </summary>
public class DamageAdderIsichan2Omote : DamageAdder<DamageGroupIsichan2Omote>
{
}
