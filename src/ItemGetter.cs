/*
 * On colliding with an Item, passes its itemNameUra when uraFlag is set, else its itemName, to
 * itemEffect; the required ItemEraser removes the item.
 */
using UnityEngine;

[RequireComponent(typeof(ItemEraser))]
public class ItemGetter : MonoBehaviour {
	public ItemEffect itemEffect;
	public bool uraFlag = false;

	void OnCollisionEnter2D(Collision2D c){
		var i = c.gameObject.GetComponent <Item>();
		if (i != null) {
			itemEffect.Show (uraFlag ? i.itemNameUra : i.itemName);
		}
	}

}
