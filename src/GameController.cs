/*
 * Keeps the score, the high score and the in-game flag in static fields, so any script can call
 * GameOvered, AddScore and MultipleScore without holding a reference. Awake loads the high score
 * from PlayerPrefs under a key chosen by uraFlag, Start resets the run, and OnDestroy writes the
 * high score back. GameOvered stops the stone generator and the players and shows the panel. It
 * then uses coroutines on the single instance to wait for Space before loading the title scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour {
    private static bool _isGaming = true;

    private static int _score;
    public static int score
    {
        get
        {
            return _score;
        }
    }
    public bool uraFlag;
    private static int _highScore;
    public static int highScore
    {
        get
        {
            return _highScore;
        }
    }
    private static bool isHighScore = false;

    /// <summary>
    /// AddScore clamps the score to this ceiling, so it never grows past nine digits through
    /// additions.
    /// </summary>
    private static int _scoreLimit = 999999999;

    private static GameController instance;

    void Awake()
    {
        if (instance == null)
        { 
            instance = this;
        }
        else
        {
            Debug.LogError("Multi GameController is instantiated.");
            Destroy(gameObject);
        }
        // The key follows uraFlag, so ura mode keeps its own "low_score" record; a duplicate
        // instance still reads it before it is destroyed.
        _highScore = PlayerPrefs.GetInt(uraFlag?"low_score":"high_score", 0);
    }

    /// <summary>
    /// ゲームオーバーの処理をするスタティックメソッド
    /// ゲームオーバーになったときに呼びたい場所から指定文字列とともに呼び出す
    /// </summary>
    /// <param name="siin">スコアに紐づけて表示する文字列</param>
    public static void GameOvered(string siin)
    {
        // Only the first call in a run takes effect; later causes of death are ignored until Start
        // sets _isGaming back to true.
        if (_isGaming == false){
            return;
        }
        _isGaming = false;

        // A StoneGenerator must exist in the scene; its items are cleared and generation stopped
        // before the players are disabled.
        StoneGenerator stoneGenerator = FindObjectOfType(typeof(StoneGenerator)) as StoneGenerator;
        stoneGenerator.ClearGenetedItems();
        stoneGenerator.StopAllGeneration();
        stoneGenerator.enabled = false;

        GameOverPanel gameOverPanel=GameOverPanel.instance;

        Isiatama isichan=FindObjectOfType<Isiatama>();
        if (isichan != null)
        {
            isichan.StopAllCoroutines();
            isichan.enabled = false;
        }

        Tohuatama tohuatama = FindObjectOfType<Tohuatama>();
        if (tohuatama != null)
        {
            tohuatama.StopAllCoroutines();
            tohuatama.enabled = false;
        }

        // isHighScore is true if this run's score passed the loaded high score at any point.
        gameOverPanel.Show(siin, _score,isHighScore);

        BGMManager bgmManager = FindObjectOfType<BGMManager>();
        bgmManager.StopBGM();

        if (instance != null)
        {
            // The unlock path runs once: after it sets ura_released to 1, later game overs go
            // straight to waiting for the title.
            if (instance.uraFlag == false
                && PlayerPrefs.GetInt("ura_released", 0) == 0
                && GameController.highScore >= 250000)
            {
                instance.StartCoroutine("PushButtonToInformUraReleased");
            }else{
                instance.StartCoroutine("PushButtonToTitle");
            }
        }
    }

    IEnumerator PushButtonToInformUraReleased()
    {
        SoundManager.instance.Play(0,uraFlag?0.5f:1.0f);

        while (!Input.GetKeyDown(KeyCode.Space))
        {
            yield return null;
        }
        SceneManager.LoadScene("omake_released", LoadSceneMode.Additive);
        PlayerPrefs.SetInt("ura_released",1);
        yield return null;
        instance.StartCoroutine("PushButtonToTitle");
    }

    IEnumerator PushButtonToTitle()
    {
        while (!Input.GetKeyDown(KeyCode.Space))
        {
            yield return null;
        }
        StartCoroutine("AudioEndToTitle");
    }

    IEnumerator AudioEndToTitle()
    {
        var sl = SoundManager.instance.Play(0,uraFlag ? 0.5f : 1.0f);
        // The title scene loads in the background, but activation is held for sl seconds, the
        // value Play returned, so the sound plays before the switch.
        var asy = SceneManager.LoadSceneAsync(uraFlag ? "title_ura" : "title");
        asy.allowSceneActivation = false;
        yield return new WaitForSeconds(sl);
        asy.allowSceneActivation = true;
    }

    /// <summary>
    /// スコアに指定値を加えるスタティックメソッド
    /// </summary>
    /// <param name="s">加える数、負も許す</param>
    public static void AddScore(int s)
    {
        if (_isGaming == false)
        {
            return;
        }
        _score += s;
        if (_score > _scoreLimit)
        {
            _score = _scoreLimit;
        }
        if (_highScore < _score)
        {
            _highScore = _score;
            isHighScore=true;
        }
    }

    /// <summary>
    /// スコアに指定倍率を掛けるスタティックメソッド
    /// </summary>
    /// <param name="ratio">掛ける倍率</param>
    public static void MultipleScore(float ratio)
    {
        if (_isGaming == false)
        {
            return;
        }
        // The cast truncates toward zero; for example, 1001 times 0.5 gives 500.
        _score = (int)(_score*ratio);
        if (_highScore < _score)
        {
            _highScore = _score;
            isHighScore=true;
        }
    }

    void Start()
    {
        _isGaming = true;
        isHighScore = false;
        _score = 0;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            _isGaming = false;
            instance = null;
        }
        // Every GameController that is destroyed saves here, a duplicate included, and each uses
        // its own uraFlag key.
        PlayerPrefs.SetInt(uraFlag?"low_score":"high_score", _highScore);
        PlayerPrefs.Save();
    }
}
