using UnityEngine;

/// <summary>
/// Mutable pair; both values can be changed after construction.
/// </summary>
public class Pair<T, U>
{
    public Pair(T f, U s)
    {
        First = f;
        Second = s;
    }
    public T First { get; set; }
    public U Second { get; set; }
};
