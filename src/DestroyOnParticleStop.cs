/*
 * Destroys its own game object on the first frame its particle system is no longer playing.
 */
using UnityEngine;

[RequireComponent (typeof(ParticleSystem))]
public class DestroyOnParticleStop : MonoBehaviour {
	private ParticleSystem _particleSystem;
	
	private void Awake (){
		_particleSystem = GetComponent<ParticleSystem> ();
	}
	
	private void Update () {
		if(!_particleSystem.isPlaying){
			Destroy(gameObject);
		}
	}

}
