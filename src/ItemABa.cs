/*
 * Duplicates heads once per head counted before the loop starts, stopping early once headCount
 * reaches headLimit.
 */
using UnityEngine;

//さいだい100。
public class ItemABa : Item {
	public int headLimit = 100;

	protected override void CollectedByPlayer (Isiatama isi)
	{
		for(int i = 0, len = isi.headCount; i < len; ++i){
			if (isi.headCount >= headLimit) {
				break;
			}
			isi.DuplicateHead ();
		}
	}
}
