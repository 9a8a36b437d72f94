/*
 * When an Isiatama collects it, multiplies every head's x and y scale by efficacy and keeps z, so
 * efficacy 2 turns (1,1,1) into (2,2,1).
 */
using UnityEngine;

public class ItemA : Item {

	protected override void CollectedByPlayer (Isiatama isi)
	{
		isi.ApplyOperationToAllHeads (h => {
			h.gameObject.transform.localScale = new Vector3 (
				h.gameObject.transform.localScale.x * efficacy,
				h.gameObject.transform.localScale.y * efficacy,
				h.gameObject.transform.localScale.z);
		});
	}
}
