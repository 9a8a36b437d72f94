/*
 * Binds the generic DamageReceiver to DamageGroupIsichan2Omote.
 */
using UnityEngine;

public class DamageReceiverIsichan2Omote : DamageReceiver<DamageGroupIsichan2Omote>
{
}
