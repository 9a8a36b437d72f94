/*
 * Handles 2D collisions and trigger entries by looking for a DamageReceiver of the same group type
 * on the other object. If both group arrays share any element, it applies addDamage and raises
 * OnDamageAdded with the shared groups and the defeat result. It then destroys itself when
 * collisionDestroyFlag is set.
 */
using UnityEngine;
using System.Linq;

/// <summary>
/// ダメージを与える
/// </summary>
public class DamageAdder<T> : MonoBehaviour
{
    public delegate void OnDamageAddedEventHandler(GameObject game_object, T[] group, bool is_destroyed);

    public bool collisionDestroyFlag = true;        // 追加を終えたら、自分を破棄するか
    public T[] damage_groupe_indexes = new T[0];    // 指定したダメージグループにのみ、ダメージを追加する
    public int addDamage = 1;                       // 与えるダメージの量

    public event OnDamageAddedEventHandler OnDamageAdded;

    private void OnCollisionEnter2D(Collision2D c)
    {
        HandleDamageAdding(c.gameObject.GetComponent<DamageReceiver<T>>());
    }

    private void OnTriggerEnter2D(Collider2D c)
    {
        HandleDamageAdding(c.gameObject.GetComponent<DamageReceiver<T>>());
    }

    private void HandleDamageAdding(DamageReceiver<T> dr)
    {
        if (dr != null)
        {
            // Intersect also drops duplicates. An empty array on either side means no damage is
            // ever applied.
            T[] intersect_group = damage_groupe_indexes.Intersect(dr.damage_groupe_indexes).ToArray();
            if (intersect_group.Count() > 0)
            {
                bool defeat_flag = dr.AddDamage(addDamage);
                if (OnDamageAdded != null)
                    OnDamageAdded(dr.gameObject, intersect_group, defeat_flag);
                if (collisionDestroyFlag)
                    Destroy(gameObject);
            }
        }
    }
}
