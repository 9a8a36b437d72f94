/*
 * Calls Hagaru on the Isiatama that collects this item.
 */
using UnityEngine;

public class ItemHa : Item {
	protected override void CollectedByPlayer (Isiatama isi)
	{
		isi.Hagaru ();
	}
}
