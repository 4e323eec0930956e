// Stand-in for the glow/bloom image effects (GlowTexture, BloomTexture components): inert, nothing is rendered, so their texture stays empty.
using UnityEngine;

public class GlowTexture : MonoBehaviour
{
    public Texture mainTexture;
    public string cameraName;

    public void UpdateTexture(string camName)
    {
        cameraName = camName;
    }
}

public class BloomTexture : MonoBehaviour
{
    public Texture mainTexture;
    public string cameraName;

    public void UpdateTexture(string camName)
    {
        cameraName = camName;
    }
}
