using UnityEngine;
using System.Collections.Generic;

public class SceneParticleScroll : MonoBehaviour 
{
    static SceneParticleScroll instance ;

    /// <summary>
    /// Lazily finds the active component with FindObjectOfType and caches it; if none exists it
    /// logs an error and returns null.
    /// </summary>
    public static SceneParticleScroll GetInstance()
    {
        if (!instance)
        {

            instance = FindObjectOfType(typeof(SceneParticleScroll)) as SceneParticleScroll;
            if (!instance)
                Debug.LogError("There needs to be one active MyClass script on a GameObject in your scene.");
        }

        return instance;
    }
	/// <summary>
	/// Every child of "fire" and "smoke", moved each frame in Update whether or not its particle
	/// loaded.
	/// </summary>
	List<Transform> vRefTrans = new List<Transform>();

    UVScroll scroll;

    void Start()
    {
		Transform trans1 = base.transform.Find("ditu");
		// Without a "ditu" child the whole object is deactivated, so nothing spawns or scrolls.
		if(trans1==null)
		{
            base.gameObject.SetActive(false);
            return;
		}
		scroll = trans1.GetComponent<UVScroll>();
		// Overrides the inspector value; e.g. scrollSpeed 0.1 and countY 2 give speed = -11 * 0.1
		// * 2 = -2.2.
		speed = -iceOffset * scroll.scrollSpeed*scroll.countY;

        Transform trans = transform.Find("fire");

        if (trans != null)
        { 
            for (int i = 0; i < trans.childCount; i++)
            {
                Transform child = trans.GetChild(i);
                vRefTrans.Add(child);
                GenParticle("jianzhuhuo", child);
            }
        }

        trans = transform.Find("smoke");

        if (trans != null)
        { 
            for (int i = 0; i < trans.childCount; i++)
            {
                Transform child = trans.GetChild(i);
                vRefTrans.Add(child);
                GenParticle("jianzhuyan", child);
            }
        }
    }

    float iceOffset=11.0f;
    void Update()
    {

      for(int i=0;i<vRefTrans.Count;i++)
      {
        Transform trans = vRefTrans[i] ;

        Vector3 dir = trans.position ;
        // Past this z limit the child jumps back by iceOffset along its own forward axis, making a
        // loop.
        if( dir.z < -5.5065f )
        {
        trans.Translate(Vector3.forward*iceOffset);
        }
        else
        {
        // World-space motion; a negative speed moves toward negative z.
        trans.Translate(Vector3.forward * speed *Time.deltaTime,Space.World);
        }
      }
      
        
    }

    public float speed = 5.2f;

    void GenParticle(string name, Transform refTrans)
    {
        string str = "Prefabs/Particle/" + name;
        Object obj = ResMgr.GetInstance().Load(str, false);
        if (obj != null)
        {
            GameObject gobj = Object.Instantiate(obj, refTrans.position, refTrans.rotation) as GameObject;
            // Parenting makes the spawned effect ride along with the scrolling reference.
            gobj.transform.parent = refTrans;
        }
    }
}
