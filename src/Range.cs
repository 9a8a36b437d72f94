/*
 * Holds a serializable minimum and maximum of any type for the inspector. The constructor and
 * setters store values exactly as given, so nothing keeps Min at or below Max.
 */
using UnityEngine;

/// <summary>
/// 範囲を表現するジェネリックな構造体(疑似クラス)
/// </summary>
[System.Serializable]
public class Range<T>
{
    /// <summary>
    /// 最小値
    /// </summary>
    [SerializeField] private T _Min;

    /// <summary>
    /// 最大値
    /// </summary>
    [SerializeField] private T _Max;

    // デフォルトのコンストラクタ(Unity側でインスペクタを弄るために必要)
    public Range() { }

    // コンストラクタ
    public Range(T min, T max)
    {
        _Min = min;
        _Max = max;
    }

    public T Min
    {
        get { return _Min; }
        set { _Min = value; }
    }

    public T Max
    {
        get { return _Max; }
        set { _Max = value; }
    }
}
