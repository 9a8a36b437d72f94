/*
 * Types a talk text into a UI Text one character per interval and turns <name=a,b> tags into
 * commands. SetText loads the text and resets state, StartTalk lets Update feed _processTalk each
 * frame, and the pause flag stops it until Resume. Lines are kept in _text_string, with the oldest
 * dropped once more than _maxLine are held; the static command map binds tag names to the handlers
 * at the bottom.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class TalkWindow : MonoBehaviour {
	public Text talkText = null;
	public Image talkerImage = null;
	private List<string> _text_string = new List<string>();
	private int _maxLine = 2;
	private string _text = null;
	private int _current_index=0;
	private bool _is_talking=false;
	private float _talk_word_per_second = 10.0f;
	private float _last_read_time = 0.0f;
	private bool _pausing = false;

	private static Dictionary<string, Func<TalkWindow,string[],bool> > _command_map;
	
	static TalkWindow(){
		_command_map = new Dictionary<string, Func<TalkWindow, string[], bool>> ();
		_command_map.Add ("br", CommandNewLine);
		_command_map.Add ("waits", CommandWaitSecond);
		_command_map.Add ("speed", CommandChangeTalkSpeed);
		_command_map.Add ("clear", CommandClear);
		_command_map.Add ("pause", CommandPause);
		_command_map.Add ("end", CommandEndTalk);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (_is_talking && !_pausing) {
			_processTalk ();
		}		
	}

	void _processTalk(){
		// At most one character per frame, and only once 1/_talk_word_per_second seconds have
		// passed since the last printed one; at speed 10 that is one every 0.1 s.
		if ((Time.time - _last_read_time) >= (1.0f / _talk_word_per_second) && _text.Length > _current_index) {
			char c = _text [_current_index];
			switch (c) {
			// Line breaks and tabs in the text are dropped; only the br tag starts a new line.
			case '\n':
			case '\r':
			case '\t':
				break;
			case '<':
				// A doubled '<' prints one '<' and skips both.
				if (_text [_current_index + 1] == '<') {
					_pushTextString (c);
					_current_index++;
				} else {
					int end = _text.IndexOf ('>',_current_index+1);
					// Example: <waits=1.5> gives command waits=1.5, name waits and parameters
					// [1.5].
					string command = _text.Substring (_current_index + 1, end - _current_index -1);
					var commandLis = command.Split (new char[]{ '=' });
					if (commandLis.Length > 0) {
						if (commandLis.Length > 1) {
							var paramLis = commandLis [1].Split (new char[] {','});
							//コマンドがみつからない場合は、そのまま表示する。
							if (!_processCommand (commandLis [0], paramLis)) {
								_pushTextString ('<');
								_pushTextString (command);
								_pushTextString ('>');
							}						
						} else {
							// A tag without '=' runs with no parameters, and an unknown name is
							// silently dropped here.
							_processCommand (commandLis [0], new string[]{ });
						}
					}
					// Moves to the '>' so the increment below lands just past the tag.
					_current_index = end;
				}
				break;
			default:
				_pushTextString (c);
				_last_read_time = Time.time;
				break;
			}
			_current_index += 1;
		}		
	}

	bool _processCommand(string com, string[] p){
		if (!_command_map.ContainsKey (com)) {
			return false;
		}
		return _command_map[com](this, p);
	}

	void _pushTextString(char w){
		if (_text_string.Count == 0) {
			_text_string.Add (string.Empty);
		}
		_text_string [_text_string.Count - 1] += w;
		_setTextToUI ();
	}

	void _pushTextString(string str){
		if (_text_string.Count == 0) {
			_text_string.Add (string.Empty);
		}
		_text_string [_text_string.Count - 1] += str;
		_setTextToUI ();
	}

	void _setTextToUI(){
		if (_text_string.Count > 0) {
			// A last line that is exactly "\n" is not counted. Lines a, b, c count 3, above 2, so
			// a is dropped and b and c show.
			int t = _text_string [_text_string.Count - 1] == "\n" ? _text_string.Count - 1 : _text_string.Count;
			if (t > _maxLine) {
				_text_string.RemoveAt (0);
			}
		}
		talkText.text = string.Empty;
		foreach(var line in _text_string){
			talkText.text += line + "\n";
		}
	}

	/// <summary>
	/// Also clears _text_string and a pause, so a new talk starts on an empty window.
	/// </summary>
	public void ResetState(){
		talkText.text = string.Empty;
		_text_string.Clear ();
		_current_index = 0;
		_pausing = false;
	}

	public void SetText(string text){
		ResetState ();
		_text = text;
	}

	public void StartTalk(){
		_is_talking = true;
	}

	public void EndTalk(){
		_is_talking = false;
	}

	public void Pause(){
		_pausing = true;
	}

	public void Resume(){
		_pausing = false;
	}

	static bool CommandNewLine(TalkWindow tw, string[] p){
		// The new line shows, and old lines are trimmed, on the next pushed character.
		tw._text_string.Add (string.Empty);
		return true;
	}

	static bool CommandWaitSecond(TalkWindow tw, string[] p){
		if (p.Length < 1) {
			return false;
		}
		float t = float.Parse (p [0], System.Globalization.CultureInfo.InvariantCulture);
		// Sets the last read time into the future, so the next character waits t seconds plus the
		// normal interval; a non-numeric value makes float.Parse throw.
		tw._last_read_time = Time.time + t;
		return true;
	}

	static bool CommandChangeTalkSpeed(TalkWindow tw, string[] p){
		if (p.Length < 1) {
			return false;
		}
		float t = float.Parse (p [0], System.Globalization.CultureInfo.InvariantCulture);
		// A speed of 0 makes the interval infinite, so printing stops.
		tw._talk_word_per_second = t;
		return true;
	}

	static bool CommandClear(TalkWindow tw, string[] p){
		// The Text keeps its old content until the next character is pushed.
		tw._text_string.Clear ();
		return true;
	}

	static bool CommandPause(TalkWindow tw, string[] p){
		tw.Pause ();
		return true;
	}

	static bool CommandEndTalk(TalkWindow tw, string[] p){
		// Hides the shared window through the manager, whose result becomes this command's.
		return TalkWindowManager.StopTalk ();
	}
}
