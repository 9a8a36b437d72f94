/*
 * Starts an obstacle fever on the scene's StoneGenerator lasting efficacy seconds.
 */
using UnityEngine;

public class ItemMepa : Item {

	protected override void CollectedByPlayer (Isiatama isi)
	{
		var sg = FindObjectOfType<StoneGenerator> ();
		sg.StartFever (StoneGenerator.ObjectKind.Obstacle, efficacy);
	}
}
