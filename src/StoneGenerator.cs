/*
 * Spawns falling stones, items and obstacles from prefabs above the field. Start makes two root
 * objects, one for items and one for stones and obstacles, then starts three timed spawn loops as
 * coroutines started by name, so StopAllGeneration can stop them by name. StartFever swaps those
 * loops for one FeverProc that spawns a single kind at feverFrequency for a set time and then
 * restarts normal generation; _is_fevering blocks a second fever meanwhile. The Clear methods swap
 * a root for a fresh empty one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class StoneGenerator : MonoBehaviour {

	public GameObject stone;
	public float minScale = 0.5f;
	public float maxScale = 2.0f;

	public List<GenerateObjectData> items = new List<GenerateObjectData> ();
	public List<GenerateObjectData> obstacles = new List<GenerateObjectData> ();

	public float itemFrequency = 1.0f;
	public float stoneFrequency = 1.0f;
	public float obstacleFrequency = 1.0f;
	public float feverFrequency = 10.0f;

	public float minInitialSpeed=1.0f;
	public float maxInitialSpeed=3.0f;
	/// <summary>
	/// Angles in degrees; 270 points straight down, so the default 240–300 sends objects downward
	/// within 30° either side.
	/// </summary>
	public float minInitialDiection=240.0f;
	public float maxInitialDirection=300.0f;
	public float maxInitialRotaVelocity = 0.0f;
	public int fixItemForDebug = -1;	//thisがデバッグするとき用。-1ならおｋ。

	private GameObject _generated_others_root;
	private GameObject _generated_item_root;

	private bool _is_fevering = false;

	// Use this for initialization
	void Start () {
		_generated_others_root = new GameObject ();
		_generated_others_root.transform.parent = gameObject.transform;

		_generated_item_root = new GameObject ();
		_generated_item_root.transform.parent = gameObject.transform;

		StartNormalGeneration ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void StartNormalGeneration(){
		// Each call starts one more instance of each loop; StopCoroutine with the name stops every
		// instance of it.
		StartCoroutine ("GenerateStoneProc");
		StartCoroutine ("GenerateItemProc");
		StartCoroutine ("GenerateObstacleProc");
		_is_fevering = false;
	}

	public void StopAllGeneration(){
		StopCoroutine ("GenerateStoneProc");
		StopCoroutine ("GenerateItemProc");
		StopCoroutine ("GenerateObstacleProc");
		StopCoroutine ("FeverProc");
		_is_fevering = false;
	}

	public enum ObjectKind{
		Stone,
		Item,
		Obstacle
	}
	struct FeverStartInfo{
		public ObjectKind kind;
		public float time;
	}
	/// <summary>
	/// Ignored while a fever runs; time is the fever length in seconds.
	/// </summary>
	public void StartFever(ObjectKind kind, float time){
		if (!_is_fevering) {
			FeverStartInfo si = new FeverStartInfo ();
			si.kind = kind;
			si.time = time;
			StopAllGeneration ();
			// The string form of StartCoroutine passes a single argument, so kind and time travel
			// together in FeverStartInfo.
			StartCoroutine ("FeverProc", si);
			_is_fevering = true;
		}
	}

	/// <summary>
	/// Spawns at once, then waits frame by frame until 1/feverFrequency seconds pass, checking the
	/// fever's end on each waiting frame. With feverFrequency 10 and time 2 it spawns about every
	/// 0.1 s for 2 s. A frequency of 0 or less spawns nothing, yet the fever still ends on time.
	/// </summary>
	IEnumerator FeverProc(FeverStartInfo fs_info){
		float start_fever_time = Time.time;
		while (true) {
			var last_gen_time = Time.time;
			if (feverFrequency > 0.0f) {
				GetObjectGenerateFunction (fs_info.kind).Invoke ();
			}
			while ((Time.time - last_gen_time) < (1 / feverFrequency)|| feverFrequency <= 0.0f) {
				if (Time.time - start_fever_time >= fs_info.time) {
					StartNormalGeneration ();
					_is_fevering = false;
					yield break;
				}
				yield return null;
			}
		}
	}

	GameObject GenerateObject(GameObject prefab, GameObject root){
		GameObject go = Instantiate (prefab);
		// Unity's bool conversion is false for a null or destroyed object.
		if (go) {
			go.transform.parent = root.transform;
			go.transform.position = new Vector3 (getRandomPosX (), 180.0f, 0);
			float sc = getrandomScale ();
			Vector3 s = go.transform.localScale*sc;
			go.transform.localScale = s;
			var rg = go.GetComponent <Rigidbody2D> ();
			var speed = UnityEngine.Random.Range (minInitialSpeed, maxInitialSpeed);
			// When max is below min the range wraps past 360: min 300 and max 60 give 300–420, and
			// 400 acts as 40.
			var dir = UnityEngine.Random.Range (minInitialDiection, (maxInitialDirection < minInitialDiection) ? maxInitialDirection + 360.0f : maxInitialDirection);
			rg.velocity = new Vector2 (Mathf.Cos (dir * Mathf.Deg2Rad), Mathf.Sin (dir * Mathf.Deg2Rad)) * speed;
			rg.angularVelocity = UnityEngine.Random.Range (-maxInitialRotaVelocity, maxInitialRotaVelocity);
			return go;
		} else {
			return null;
		}
	}

	/// <summary>
	/// Items go under the item root and stones and obstacles under the other root, so each group
	/// can be cleared on its own.
	/// </summary>
	Action GetObjectGenerateFunction(ObjectKind kind){
		switch (kind) {
		case ObjectKind.Stone:
			return () => {
				GenerateObject (stone, _generated_others_root);
			};
		case ObjectKind.Item:
			return () => {
				GenerateObject (GetFromGenerateObjectDataList (items), _generated_item_root);
			};
		case ObjectKind.Obstacle:
			return () => {
				GenerateObject (GetFromGenerateObjectDataList (obstacles), _generated_others_root);
			};
		default:
			return null;
		}
	}

	/// <summary>
	/// Spawns, then waits at least 1/stoneFrequency seconds, checked once per frame, so a frequency
	/// of 0.5 gives one spawn every 2 s or slightly more. At 0 or below nothing spawns and the loop
	/// waits forever, since 1/0 is infinite and the second test holds anyway. The item and obstacle
	/// loops below work the same way.
	/// </summary>
	IEnumerator GenerateStoneProc(){
		while (true) {
			var last_gen_time = Time.time;
			if (stoneFrequency > 0.0f) {
				GetObjectGenerateFunction (ObjectKind.Stone).Invoke ();
			}
			while ((Time.time - last_gen_time) < (1 / stoneFrequency)|| stoneFrequency <= 0.0f) {
				yield return null;
			}
		}
	}

	IEnumerator GenerateItemProc(){
		while (true) {
			var last_gen_time = Time.time;
			if (itemFrequency > 0.0f) {
				GetObjectGenerateFunction (ObjectKind.Item).Invoke ();
			}
			while ((Time.time - last_gen_time) < (1 / itemFrequency)|| itemFrequency <= 0.0f) {
				yield return null;
			}
		}
	}

	IEnumerator GenerateObstacleProc(){
		while (true) {
			var last_gen_time = Time.time;
			if (obstacleFrequency > 0.0f) {
				GetObjectGenerateFunction (ObjectKind.Obstacle).Invoke ();
			}
			while ((Time.time - last_gen_time) < (1 / obstacleFrequency)|| obstacleFrequency <= 0.0f) {
				yield return null;
			}
		}
	}

	public void ClearAllGeneratedObjects(){
		ClearGeneratedStonesAndObstacles ();
		ClearGenetedItems ();
	}

	public void ClearGeneratedStonesAndObstacles(){
		// Destroying the root also destroys everything spawned under it; the new root receives
		// later spawns.
		Destroy (_generated_others_root);
		_generated_others_root = new GameObject ();
		_generated_others_root.transform.parent = gameObject.transform;
	}

	public void ClearGenetedItems(){
		Destroy (_generated_item_root);
		_generated_item_root = new GameObject ();
		_generated_item_root.transform.parent = gameObject.transform;
	}

	GameObject GenerateStone(){
		GameObject go = Instantiate (stone);
		go.transform.localScale *= getrandomScale ();
		return go;
	}

	float getRandomPosX(){
		// Integer Range excludes its upper bound, so x runs from -320 to 319.
		return UnityEngine.Random.Range(0, 640)-320;
	}

	float getrandomScale(){
		// Float Range includes both ends.
		return UnityEngine.Random.Range(minScale, maxScale);
	}

	/// <summary>
	/// Weighted pick: ratios 1 and 3 sum to 4, and a point of 2.5 passes the running sum 1 and
	/// stops at 4, taking the second prefab, which wins about three times in four.
	/// </summary>
	static GameObject GetFromGenerateObjectDataList(List<GenerateObjectData> list){
		float ratioSum = 0.0f;
		foreach (var i in list) {
			ratioSum += i.ratio;
		}
		float point = UnityEngine.Random.Range (0.0f, ratioSum);
		float counter = 0;
		foreach (var i in list) {
			counter += i.ratio;
			if (point <= counter) {
				return i.prefab;
			}
		}

		// Fallback when no running sum reached point; with an empty list the index is -1 and
		// throws.
		return list[list.Count-1].prefab;
	}
}
