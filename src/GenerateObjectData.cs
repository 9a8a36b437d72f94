/*
 * Pairs a prefab with its generation ratio, serializable for the inspector.
 */
using UnityEngine;

[System.Serializable]
public struct GenerateObjectData
{
    public float ratio;         // 発生する割合
    public GameObject prefab;   // 発生するオブジェクト
}
