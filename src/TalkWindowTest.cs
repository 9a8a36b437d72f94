using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TalkWindowTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Opens the talk named "Tutorial2" through TalkWindowManager as soon as this object
        // starts.
        TalkWindowManager.StartTalk("Tutorial2");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
