/*
 * Multiplies the x and y scale of every head and body by efficacy when an Isiatama collects it,
 * and keeps z.
 */
using UnityEngine;

public class ItemDe : Item {

	protected override void CollectedByPlayer (Isiatama isi)
	{
		isi.ApplyOperationToAllHeadsAndBodies (g => {
			g.transform.localScale = new Vector3 (
				g.transform.localScale.x * efficacy,
				g.transform.localScale.y * efficacy,
				g.transform.localScale.z);
		});
	}
}
