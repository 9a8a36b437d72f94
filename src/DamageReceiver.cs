/*
 * Tracks hit points. AddDamage, called by DamageAdder, notifies listeners and subtracts the
 * damage. At zero or below it fires OnDefeated, spawns the effect prefab, optionally destroys
 * itself and returns true.
 */
using UnityEngine;

public class DamageReceiver<T>: MonoBehaviour
{
    public delegate void DamagereceivedEventHandler(int damage);
    public delegate void DefeatedEventHandler();

    public GameObject destroyed_effect_prefab;
    public int hp = 1;
    public T[] damage_groupe_indexes = new T[0];
    public bool auto_destroy_flag = true;

    public event DamagereceivedEventHandler OnDamagereceived;
    public event DefeatedEventHandler OnDefeated;

    public bool AddDamage(int damage)
    {
        if (OnDamagereceived != null)
            OnDamagereceived(damage);

        hp -= damage;
        // Example: hp 1 hit by damage 1 drops to 0, so the defeat branch runs.
        if (hp <= 0)
        {
            if (OnDefeated != null)
                OnDefeated();
            if (destroyed_effect_prefab)
                Instantiate(destroyed_effect_prefab, transform.position, destroyed_effect_prefab.transform.rotation);
            if (auto_destroy_flag)
                Destroy(gameObject);
            return true;
        }
        return false;
    }
}
