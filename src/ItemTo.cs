/*
 * Unparents every head; the transform.parent setter keeps each head's world position.
 */
using UnityEngine;

public class ItemTo : Item {
	protected override void CollectedByPlayer (Isiatama isi)
	{
		isi.ApplyOperationToAllHeads (h => {
			h.gameObject.transform.parent = null;
		});
	}
}
