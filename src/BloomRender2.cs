/*
 * Same setup as the first bloom renderer, but fills the UITexture from the "BloomCamera2" source.
 */
using UnityEngine;

public class BloomRender2 : MonoBehaviour
{
    public UITexture bloomTexture;
	// Use this for initialization
	void Start () 
    {
		bloomTexture = transform.gameObject.GetComponent<UITexture>();
		BloomTexture bt = bloomTexture.gameObject.AddComponent<BloomTexture>();
		this.enabled = false;
		bt.UpdateTexture( "BloomCamera2" );
		bloomTexture.mainTexture = bt.mainTexture;
	}
}
