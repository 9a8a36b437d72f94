/*
 * Multiplies the x and y scale of every body, reached through ApplyOperationToAllBodis, by
 * efficacy, and keeps z.
 */
using UnityEngine;

public class ItemKa : Item {

	protected override void CollectedByPlayer (Isiatama isi)
	{
		isi.ApplyOperationToAllBodis (b => {
			b.gameObject.transform.localScale = new Vector3 (
				b.gameObject.transform.localScale.x * efficacy,
				b.gameObject.transform.localScale.y * efficacy,
				b.gameObject.transform.localScale.z);
		});
	}
}
