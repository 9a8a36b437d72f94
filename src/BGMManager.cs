using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays one background track at a time by cloning an entry of bgmObjects as a child of this
/// object.
/// </summary>
public class BGMManager : MonoBehaviour {
    public List<AudioSource> bgmObjects;
    AudioSource _currentBGM;

    void Start () {
	
	}
	
    void Update()
    {
        
    }

    /// <summary>
    /// Returns false and leaves the current track playing when idx is outside bgmObjects.
    /// </summary>
    public bool StartBGM(int idx)
    {
        if (idx < 0 || idx >= bgmObjects.Count)
        {
            return false;
        }
        // The previous clone is destroyed first so two tracks never overlap.
        if (_currentBGM != null)
        {
            Destroy(_currentBGM.gameObject);
        }
        GameObject new_bgm_go=(GameObject)Instantiate(bgmObjects[idx].gameObject);
        new_bgm_go.transform.parent = transform;
        _currentBGM=new_bgm_go.GetComponent<AudioSource>();
        return true;
    }

    public void StopBGM()
    {
        if (_currentBGM != null)
        {
            Destroy(_currentBGM.gameObject);
        }
    }

    float _fade_ratio;
    public bool FadeOut()
    {
        return true;
    }

    public bool FadeIn(int idx)
    {
        return true;
    }
}
