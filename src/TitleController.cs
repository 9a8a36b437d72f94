/*
 * Steps the title screen through a counter. The first Space press plays a sound and adds the
 * tutorial scene. The second plays the sound, adds the loading scene and starts the coroutine that
 * loads the main scene. The "_ura" variants are chosen when uraFlag is set, and later presses do
 * nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TitleController : MonoBehaviour
{
    public bool uraFlag = false;
    private int state = 0;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(state == 0)
        {
            if(Input.GetKeyDown(KeyCode.Space))
            {
                AudioSource aus = GetComponent<AudioSource>();
                aus.Play();
                SceneManager.LoadScene((uraFlag ? "tutorial_ura":"tutorial"), LoadSceneMode.Additive);
                state++;
            }
        }
        else if(state == 1)
        {
            if(Input.GetKeyDown(KeyCode.Space))
            {
                AudioSource aus = GetComponent<AudioSource>();
                aus.Play();
                SceneManager.LoadScene("loading", LoadSceneMode.Additive);
                StartCoroutine("AudioEndToMain");
                state++;
            }

        }
    }
    
    IEnumerator AudioEndToMain()
    {
        yield return null;
        // The main scene loads in the background but is held back from activating until the sound
        // stops, so the single-mode scene switch does not cut it off.
        AsyncOperation asy = SceneManager.LoadSceneAsync((uraFlag ? "main_ura" : "main"), LoadSceneMode.Single);
        asy.allowSceneActivation = false;
        AudioSource aus = GetComponent<AudioSource>();
        while (aus.isPlaying)
        {
            yield return null;
        }
        asy.allowSceneActivation = true;
    }
}
