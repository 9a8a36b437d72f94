/*
 * Spins a UI element about Z at rotateFrequency turns per second; for example, 1.0 × 360 gives 360
 * degrees per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRotater : MonoBehaviour
{
    public float rotateFrequency = 1.0f;

    private RectTransform _rectTransform;

    private void Awake()
    {
        _rectTransform = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        _rectTransform.Rotate(new Vector3(0.0f, 0.0f, Time.deltaTime * rotateFrequency * 360.0f));
    }
}
