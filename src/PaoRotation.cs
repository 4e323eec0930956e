using UnityEngine;

/// <summary>
/// 剧情关船上的炮管来回转动，被打坏时关掉(enabled=false)
/// </summary>
public class PaoRotation : MonoBehaviour
{
    public float angle = 30f;
    public float speed = 1f;

    private Quaternion mBaseRot;
    private float mTime;

    void Awake()
    {
        mBaseRot = transform.localRotation;
    }

    void Update()
    {
        mTime += Time.deltaTime;
        transform.localRotation = mBaseRot * Quaternion.Euler(0f, Mathf.Sin(mTime * speed) * angle, 0f);
    }
}
