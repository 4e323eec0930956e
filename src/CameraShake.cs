using UnityEngine;

/// <summary>
/// 主相机震动：一段时间内随机偏移本地位置，结束后复位
/// </summary>
public class CameraShake : MonoBehaviour
{
    private static CameraShake instance;

    private Vector3 mOriginPos;
    private float mTime;
    private float mAmount;

    public static CameraShake GetInstance()
    {
        if (!instance)
        {
            instance = (CameraShake)FindObjectOfType(typeof(CameraShake));
            if (!instance)
            {
                instance = Camera.main.gameObject.AddComponent<CameraShake>();
            }
        }
        return instance;
    }

    public void Shake(float time, float amount)
    {
        if (mTime <= 0)
        {
            mOriginPos = transform.localPosition;
        }
        mTime = Mathf.Max(mTime, time);
        mAmount = amount;
    }

    void LateUpdate()
    {
        if (mTime <= 0)
        {
            return;
        }
        mTime -= Time.deltaTime;
        if (mTime <= 0)
        {
            transform.localPosition = mOriginPos;
            return;
        }
        transform.localPosition = mOriginPos + new Vector3(Random.Range(-mAmount, mAmount), Random.Range(-mAmount, mAmount), Random.Range(-mAmount, mAmount));
    }
}
