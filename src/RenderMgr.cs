/*
 * Lazily locates a single scene instance and offers a helper that sets the colour of every
 * material on all renderers under a game object.
 */
using UnityEngine;

public class RenderMgr : MonoBehaviour
{
    private static RenderMgr instance;
    public static RenderMgr GetInstance()
    {
        // Unity's object truth test also treats a destroyed instance as missing, so the lookup
        // runs again; null is returned after the log when none exists.
        if (!instance)
        {
            instance = (RenderMgr)FindObjectOfType(typeof(RenderMgr));
            if (!instance)
                Debug.LogError("There needs to be one active MyClass script on a GameObject in your scene.");
        }

        return instance;
    }

    public void ChangeColor(GameObject obj, Color col)
    {
        Renderer[] renders = obj.GetComponentsInChildren<Renderer>();
        
        foreach (Renderer renderer in renders)
        {
            // The materials property gives this renderer's own material instances, so shared
            // materials keep their colour.
            Material[] materials = renderer.materials;
            
            int num = materials.Length;
            for (int i = 0; i < num; ++i)
            {
                Material mat = materials[i];
                mat.color = col;
            }
        }
    }
}
