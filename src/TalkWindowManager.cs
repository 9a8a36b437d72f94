/*
 * Loads all talk texts once from a Resources text file into a static name-to-text map, and drives
 * one shared TalkWindow. StartTalk looks up a name, creates or reactivates the window and starts
 * it; StopTalk hides it; PauseTalk and ResumeTalk pass through when a window exists. _isTalking
 * follows the last successful StartTalk or StopTalk.
 */
using System.Collections.Generic;
using UnityEngine;

public class TalkWindowManager : MonoBehaviour {

	private static Dictionary<string, string> _talk_datas = new Dictionary<string, string>();

	private static GameObject _talk_window_prefab = null;
	private static GameObject _talk_window_instance = null;

	private static string _talkTextFile = "TalkWindow/talk_text_data";

	private static bool _isTalking = false;

	/// <summary>
	/// Runs on first use of the class, so the map is filled before any StartTalk lookup.
	/// </summary>
	static TalkWindowManager(){
		if (!_loadTextDataFromResource (_talkTextFile)) {
			Debug.LogError ("会話テキストの読み込みに失敗");
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	static bool _loadTextDataFromResource(string name){
		var talk_data_text = (TextAsset)Resources.Load(name);
		if (talk_data_text == null) {
			return false;
		}

		//テキスト加工
		string s = talk_data_text.text;
		// Line breaks are removed, so an entry may span lines, but spaces stay and become part of
		// keys.
		s = s.Replace("\n",string.Empty);
		s = s.Replace("\r",string.Empty);

		//リソース解放
		Resources.UnloadAsset (talk_data_text);

		//{}で囲んである部分のキーに囲まれた文字列をキーとし、括弧で囲まれた文字列を値とする。
		int pos = -1;
		int npos = -1;
		while ((npos = s.IndexOf('{',pos+1)) >= 0) {
			int epos = s.IndexOf ('}', npos+1);
			if (epos < 0) {
				break;
			}
			Debug.Log ("pos" + pos.ToString () + "npos" + npos.ToString () + "epos" + epos.ToString ());
			if (npos == pos) {
				break;
			}
			// The key is the text between the previous '}' (or the start) and '{', so "a{hi}
			// b{yo}" gives keys "a" and " b". A repeated key makes Add throw.
			string key = s.Substring (pos + 1, npos - pos - 1);
			string value = s.Substring (npos + 1, epos - npos - 1);
			_talk_datas.Add (key, value);
			pos = epos;
		}

		return true;
	}

	static TalkWindow CreateTalkWindow(){
		// Unity's != treats a destroyed window as null, so after a scene change a new one is
		// instantiated.
		if (_talk_window_instance != null) {
			_talk_window_instance.SetActive (true);
			return _talk_window_instance.GetComponent<TalkWindow> ();
		}

		//まだ会話ウィンドウのプレハブがロードされてなかったらロードする。
		if (_talk_window_prefab == null) {
			_talk_window_prefab = (GameObject)Resources.Load ("TalkWindow/TalkWindow");
		}

		//プレハブがみつからなかったら諦める。
		if (_talk_window_prefab == null) {
			return null;
		}

		//プレハブからインスタンス化。
		_talk_window_instance = Instantiate (_talk_window_prefab);
		_talk_window_instance.gameObject.SetActive (true);
		return _talk_window_instance.GetComponent<TalkWindow>();
	}

	public static bool StartTalk(string name){
		//テキストデータに指定されたデータが無かったら返す
		if(!_talk_datas.ContainsKey(name)){
			Debug.LogError("指定された会話データが存在しない : " + name);
			return false;
		}

		//会話ウィンドウを生成
		var window = CreateTalkWindow ();
		if (window == null) {
			return false;
		}

		// SetText resets the window before the new text is typed.
		window.SetText (_talk_datas [name]);
		window.StartTalk ();
		_isTalking = true;

		return true;
	}

	public static bool StopTalk(){
		//会話ウィンドウを非表示
		_talk_window_instance.gameObject.SetActive(false);
		_isTalking = false;
		return true;
	}

	public static void PauseTalk(){
		if (_talk_window_instance != null) {
			_talk_window_instance.GetComponent<TalkWindow>().Pause ();
		}
	}

	public static void ResumeTalk(){
		if (_talk_window_instance != null) {
			_talk_window_instance.GetComponent<TalkWindow>().Resume ();
		}
	}

	public static bool IsTalking(){
		return _isTalking;
	}
}
