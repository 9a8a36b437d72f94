/*
 * Draws a two-point line from body to head each frame, and scales its width at each end by that
 * end's x scale.
 */
using UnityEngine;

public class Neck : MonoBehaviour {
	public GameObject body;
	public GameObject head;
	public float width=10.0f;
	private LineRenderer _line_renderer;

	void Awake(){
		_line_renderer = GetComponent <LineRenderer> ();
		_line_renderer.SetVertexCount (2);
		_line_renderer.SetWidth (width, width);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Both ends sit one unit further along z than the objects themselves.
		_line_renderer.SetPosition (0, body.transform.position + new Vector3(0,0,1));
		_line_renderer.SetPosition (1, head.transform.position + new Vector3(0,0,1));
		// With width 10, body x scale 2 and head x scale 0.5, the line tapers from 20 to 5.
		_line_renderer.SetWidth (width * body.transform.localScale.x, width * head.transform.localScale.x);
	}
}
