/*
 * Destroys the other object on a collision when that object itself carries an Item component.
 */
using UnityEngine;

public class ItemEraser : MonoBehaviour {
	void OnCollisionEnter2D(Collision2D c){
		var i = c.gameObject.GetComponent <Item>();
		if (i != null) {
			Destroy (i.gameObject);
		}
	}
}
