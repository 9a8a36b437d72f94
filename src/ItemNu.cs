/*
 * Calls Nugeru on the Isiatama that collects this item.
 */
using UnityEngine;

public class ItemNu : Item {
	protected override void CollectedByPlayer (Isiatama isi)
	{
		isi.Nugeru ();
	}
}
