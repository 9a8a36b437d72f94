/*
 * Calls Afrize on the Isiatama that collects this item.
 */
using UnityEngine;

public class ItemAfro : Item {
	protected override void CollectedByPlayer (Isiatama isi)
	{
		isi.Afrize ();
	}
}
