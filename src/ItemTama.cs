/*
 * Calls Shootablize on the Isiatama that collects this item.
 */
using UnityEngine;

public class ItemTama : Item {
	protected override void CollectedByPlayer (Isiatama isi)
	{
		isi.Shootablize ();
	}
}
