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
	
    /// <summary>
    /// Moves the current track's volume by _fade_ratio per second; a fade-out that reaches 0 stops
    /// the track.
    /// </summary>
    void Update()
    {
        if (_fade_ratio == 0 || _currentBGM == null)
        {
            return;
        }
        _currentBGM.volume += _fade_ratio * Time.deltaTime;
        if (_currentBGM.volume <= 0)
        {
            _fade_ratio = 0;
            StopBGM();
        }
        else if (_currentBGM.volume >= 1)
        {
            _currentBGM.volume = 1;
            _fade_ratio = 0;
        }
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
        GameObject new_bgm_go=Instantiate(bgmObjects[idx].gameObject);
        new_bgm_go.transform.parent = transform;
        _currentBGM=new_bgm_go.GetComponent<AudioSource>();
        _fade_ratio = 0;
        return true;
    }

    public void StopBGM()
    {
        if (_currentBGM != null)
        {
            Destroy(_currentBGM.gameObject);
        }
    }

    /// <summary>
    /// Volume change per second: -1 while fading out, 1 while fading in, 0 otherwise.
    /// </summary>
    float _fade_ratio;

    /// <summary>
    /// Lowers the current track to 0 over a second, then stops it; false when no track plays.
    /// </summary>
    public bool FadeOut()
    {
        if (_currentBGM == null)
        {
            return false;
        }
        _fade_ratio = -1;
        return true;
    }

    /// <summary>
    /// Starts track idx as StartBGM does, at volume 0, rising to 1 over a second.
    /// </summary>
    public bool FadeIn(int idx)
    {
        if (!StartBGM(idx))
        {
            return false;
        }
        _currentBGM.volume = 0;
        _fade_ratio = 1;
        return true;
    }
}
