/*
 * Destroys its own GameObject on the first frame in which no listed particle system is playing. An
 * empty list destroys it on the first Update.
 */
using System.Collections.Generic;
using UnityEngine;

public class DisposeWhenAllParticleStoped : MonoBehaviour
{
    public List<ParticleSystem> particles;     // Play/Stopを取得するアイテム

    // Update is called once per frame
    void Update()
    {
        bool all_particle_off = true;       // いずれも再生中でないか
        foreach( ParticleSystem ps in particles)
        {
            if(ps.isPlaying)
                all_particle_off = false;
        }
        if (all_particle_off)
            Destroy(gameObject);
    }
}
