/*
 * Multiplies the y scale of every head and body by efficacy, stretching height only.
 */
using UnityEngine;

public class ItemNo : Item {

	protected override void CollectedByPlayer (Isiatama isi)
	{
		isi.ApplyOperationToAllHeadsAndBodies (g => {
			g.transform.localScale = new Vector3 (
				g.transform.localScale.x,
				g.transform.localScale.y * efficacy,
				g.transform.localScale.z);
		});
	}
}
