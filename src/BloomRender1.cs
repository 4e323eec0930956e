/*
 * Attaches a BloomTexture to this object's UITexture, fills it from the "BloomCamera1" source once
 * at Start, then disables itself.
 */
using UnityEngine;

public class BloomRender1 : MonoBehaviour
{
	// Use this for initialization
    public UITexture bloomTexture;
	void Start () 
    {
		bloomTexture = transform.gameObject.GetComponent<UITexture>();
		BloomTexture bt = bloomTexture.gameObject.AddComponent<BloomTexture>();
		this.enabled = false;
		bt.UpdateTexture( "BloomCamera1" );
		bloomTexture.mainTexture = bt.mainTexture;
	}
}
