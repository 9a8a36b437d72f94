/*
 * Adds efficacy to the SpringJoint2D distance on every head, so each head needs that component.
 */
using UnityEngine;

public class ItemKu : Item {

	protected override void CollectedByPlayer (Isiatama isi)
	{
		isi.ApplyOperationToAllHeads (h => {
			var sj2d = h.gameObject.GetComponent <SpringJoint2D> ();
			sj2d.distance+=efficacy;
		});
	}
}
