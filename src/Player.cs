/*
 * Finds this player's Head and Body children in Awake and caches their Animators. Assigning head
 * keeps _headAnim in step with it, and assigning null puts a freshly built object with Head and
 * Animator in its place, created at scene root rather than under this player.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	[HideInInspector]
	private Head _head;
	[HideInInspector]
	public Body body;
	public Head head {
		get{ return _head; }
		set{ 
			_head = value;
			if (_head == null) {
				_head = new GameObject ("Head", typeof(Head), typeof(Animator)).GetComponent<Head> ();
				_headAnim = _head.GetComponent<Animator> ();
			}else{
				_headAnim = value.gameObject.GetComponent <Animator>();
			}				
		}
	}
	protected Animator _headAnim;
	protected Animator _bodyAnim;
	public float moveForce = 1.5f;
	public bool isOperatable = true;

	protected void Awake () {
		head = GetComponentInChildren <Head> ();
		body = GetComponentInChildren <Body> ();

		_headAnim = head.gameObject.GetComponent <Animator>();
		_bodyAnim = body.gameObject.GetComponent <Animator>();
	}
}
