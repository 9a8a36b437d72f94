/*
 * Gives pickups a lifetime and a collection hook: each destroys itself existTime seconds after
 * Start, and a collision looks up the other object's parent chain for an Isiatama, then a
 * Tohuatama, and calls the matching CollectedByPlayer overload. Subclasses must handle Isiatama;
 * the Tohuatama overload does nothing unless overridden.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class Item : MonoBehaviour {
	private float _startTime;
	public string itemName = "あいてーむ";
	public string itemNameUra = "あいてぇむ……";
	public float efficacy= 2.0f;
	/// <summary>
	/// Static, so one lifetime applies to every item of every subclass.
	/// </summary>
	public static float existTime= 10.0f;

	// Use this for initialization
	void Start () {
		_startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if ((Time.time - _startTime) >= existTime) {
			Destroy(gameObject);
		}
	}

	void OnCollisionEnter2D(Collision2D c){
		var isiatama = c.gameObject.GetComponentInParent<Isiatama> ();
		if (isiatama != null) {
			CollectedByPlayer (isiatama);
		}else{
			var tohu = c.gameObject.GetComponentInParent<Tohuatama> ();
			if (tohu != null) {
				CollectedByPlayer (tohu);
			}
		}
	}

	protected virtual void CollectedByPlayer(Tohuatama tohu){

	}

	protected abstract void CollectedByPlayer(Isiatama isi);
}
