/*
 * Starts an item fever on the scene's StoneGenerator lasting efficacy seconds, whether an Isiatama
 * or a Tohuatama collects it; StartFever ignores the call while a fever runs.
 */
using UnityEngine;

public class ItemFi : Item {
	protected override void CollectedByPlayer (Isiatama isi)
	{
		var sg = FindObjectOfType<StoneGenerator> ();
		sg.StartFever (StoneGenerator.ObjectKind.Item, efficacy);
	}
	protected override void CollectedByPlayer (Tohuatama tohu)
	{
		var sg = FindObjectOfType<StoneGenerator> ();
		sg.StartFever (StoneGenerator.ObjectKind.Item, efficacy);
	}
}
