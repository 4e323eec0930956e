using UnityEngine;

/// <summary>
/// 海面滚动：按速度移动海面材质的贴图偏移(场景里的漂浮物按同一速度移动)
/// </summary>
public class OceanScroll : MonoBehaviour
{
    private static OceanScroll instance;

    public float speed = 1f;

    private float mOffset;

    public static OceanScroll GetInstance()
    {
        if (!instance)
        {
            instance = (OceanScroll)FindObjectOfType(typeof(OceanScroll));
            if (!instance)
            {
                instance = new GameObject("OceanScroll").AddComponent<OceanScroll>();
            }
        }
        return instance;
    }

    void Update()
    {
        Renderer ren = GetComponent<Renderer>();
        if (ren == null || ren.material == null)
        {
            return;
        }
        mOffset = (mOffset + speed * 0.01f * Time.deltaTime) % 1f;
        ren.material.SetTextureOffset("_MainTex", new Vector2(0f, mOffset));
    }
}
