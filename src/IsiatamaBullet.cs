using UnityEngine;

/// <summary>
/// Adds a hit object's ScoreHolder score once per hit, whether or not the object was destroyed.
/// </summary>
public class IsiatamaBullet : MonoBehaviour
{
	void Awake()
	{
		var damage_adder = GetComponent<DamageAdderIsichan2Omote>();
		damage_adder.OnDamageAdded += OnDamageAdded;
	}

	public void OnDamageAdded(GameObject destroyed_go, DamageGroupIsichan2Omote[] groups, bool is_destroyed)
	{
		foreach (var group in groups)
		{
			if (group == DamageGroupIsichan2Omote.Stone)
			{
				var score_holder = destroyed_go.GetComponent<ScoreHolder>();
				if (score_holder)
				{
					GameController.AddScore(score_holder.score);
				}
				// Stops after the first Stone group so one hit is scored once.
				break;
			}
		}
	}
}
