/*
 * Keeps one static instance that plays clips from the sounds list by index through a single
 * AudioSource; a duplicate logs an error and destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour {
	public static SoundManager instance;
	private AudioSource audioSource;
	public List<AudioClip> sounds = new List<AudioClip>();

	void Awake(){
		if (instance == null) {
			instance = this;
		}else{
			Debug.LogError ("Multi SoundManager are instantiated.");
			Destroy (gameObject);
		}
		audioSource = GetComponent <AudioSource> ();
	}

	void OnDestroy(){
		if (instance == this) {
			instance = null;
		}
	}

	//音量、クリップの長さ、を返す。
	public float Play(int idx, float pitch = 1.0f){
		if (idx < 0 || idx >= sounds.Count) {
			return -1.0f;
		}
		audioSource.pitch = pitch;
		audioSource.PlayOneShot (sounds [idx]);
		// Returns playback time: a 2 s clip at pitch 2 gives 1 s. An out-of-range index returns -1
		// above and plays nothing.
		return sounds [idx].length / pitch;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
