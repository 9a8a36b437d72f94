/*
 * Starts a stone fever on the scene's StoneGenerator lasting efficacy seconds.
 */
using UnityEngine;

public class ItemI : Item {

	protected override void CollectedByPlayer (Isiatama isi)
	{
		var sg = FindObjectOfType<StoneGenerator> ();
		sg.StartFever (StoneGenerator.ObjectKind.Stone, efficacy);
	}
}
