/*
 * Divides the x scale of every head and body by efficacy, so efficacy 2 halves the width and
 * leaves y and z.
 */
using UnityEngine;

public class ItemHo : Item {

	protected override void CollectedByPlayer (Isiatama isi)
	{
		isi.ApplyOperationToAllHeadsAndBodies (g => {
			g.transform.localScale = new Vector3 (
				g.transform.localScale.x/efficacy,
				g.transform.localScale.y,
				g.transform.localScale.z);
		});
	}
}
