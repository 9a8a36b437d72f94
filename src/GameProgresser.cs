/*
 * Starts BGM track 0 one frame after Start, then keeps its coroutine alive until timeToBoss
 * seconds have passed since that frame.
 */
using UnityEngine;
using System.Collections;

public class GameProgresser : MonoBehaviour {
    public BackGround backGround;
    public StoneGenerator stoneGenerator;
    public GameController gameController;
    public BGMManager bgmManager;
    public ItemEffect tetenEffect;
    public GameObject flashPanel;
    public Player player;
    public float timeToBoss = 60;
    float _TimeForRecord;

	// Use this for initialization
	void Start () {
        StartCoroutine("Progress");
	}

	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator Progress(){

        // Because of this one-frame delay, _TimeForRecord and the music both start on the frame
        // after Start.
        yield return null;

        _TimeForRecord = Time.time;

        bgmManager.StartBGM(0);
        while (Time.time - _TimeForRecord < timeToBoss)
        {
            yield return null;
        }
    }

}
