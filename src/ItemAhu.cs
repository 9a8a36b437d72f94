/*
 * Calls DuplicateHead once on the Isiatama that collects this item.
 */
using UnityEngine;

public class ItemAhu : Item {
	protected override void CollectedByPlayer (Isiatama isi)
	{
		isi.DuplicateHead ();
	}
}
