/*
 * Turns its DamageReceiver's defeat into a call to the parent Isiatama's DestroyHead, and scores a
 * stone's ScoreHolder when this head's hit destroys it.
 */
using UnityEngine;

public class IsiatamaHead : Head
{
	void Awake()
	{
		var damage_receiver = GetComponent<DamageReceiverIsichan2Omote>();
		// The receiver does not destroy the head itself; DestroyHead removes it along with its
		// neck.
		damage_receiver.auto_destroy_flag = false;
		damage_receiver.OnDefeated += OnHeadDestroyed;

		var damage_adder = GetComponent<DamageAdderIsichan2Omote>();
		damage_adder.OnDamageAdded += OnDamageAdded;
	}

	public void OnHeadDestroyed()
	{
		var isichan = GetComponentInParent<Isiatama>();
		if (isichan == null)
		{
			Debug.LogError("Parent of IsiatamaHead has to have Isiatama Component but not.");
			return;
		}
		isichan.DestroyHead(this);
	}

	public void OnDamageAdded(GameObject destroyed_go, DamageGroupIsichan2Omote[] groups, bool is_destroyed)
	{
		foreach (var group in groups)
		{
			// A head scores only hits that destroyed the stone, whereas a bullet scores any hit on
			// a Stone.
			if (group == DamageGroupIsichan2Omote.Stone && is_destroyed)
			{
				var score_holder = destroyed_go.GetComponent<ScoreHolder>();
				if (score_holder)
				{
					GameController.AddScore(score_holder.score);
				}
				break;
			}
		}
	}
}
