/*
 * Shows a loaded 3D model or particle effect inside an NGUI texture widget. A dedicated
 * orthographic camera renders the object into a 256x256 temporary render texture, and that texture
 * becomes the widget's main texture. Both loaders create the camera, parent the instantiated
 * object under it and limit the camera's culling to a single layer. DestroyParticle destroys the
 * camera and releases the texture, and also runs from OnDestroy.
 */
using UnityEngine;

public class UIRenderTexture : UITexture {
	public GameObject renderObj;
	private RenderTexture renderTex;
	private Camera myCamera;
	
	/// <summary>
	/// ofs moves the camera along local x under the RenderTarget object.
	/// </summary>
	public void Load3DObject(string assetPath, float ofs = 0)
	{
		renderObj = Resources.Load(assetPath, typeof(GameObject)) as GameObject;
		if(renderObj == null)
		{
			Debug.LogError("UI3D组件中，" + assetPath + "没有加载成功");
			return;
		}
			// Frees any camera and texture from an earlier load before new ones are created, so
			// repeated calls don't pile up temporary textures.
			DestroyParticle();
			renderTex = RenderTexture.GetTemporary(256,256,24,RenderTextureFormat.Default);
			renderTex.hideFlags = HideFlags.DontSave;
			myCamera = new GameObject().AddComponent<Camera>();
			myCamera.transform.parent = GameObject.Find("RenderTarget").transform;
			myCamera.name = "RenderTargetCamera";
			myCamera.gameObject.layer = LayerMask.NameToLayer("RenderTarget");
			myCamera.useOcclusionCulling = false;
			myCamera.clearFlags = CameraClearFlags.SolidColor;
			myCamera.orthographic = true;
			myCamera.orthographicSize = 1.1f;
			myCamera.nearClipPlane = 0.3f;
			myCamera.farClipPlane = 100;
			myCamera.targetTexture = renderTex;
			myCamera.transform.localPosition = new Vector3(ofs,0 ,0);
			// AddChild instantiates the loaded prefab under the camera, and from here on renderObj
			// refers to that instance rather than the prefab.
			renderObj = NGUITools.AddChild(myCamera.gameObject,renderObj);
			renderObj.GetComponent<Animator>().SetTrigger("tStand");
			renderObj.transform.localRotation = new Quaternion(0, 180, -15, 0);
			renderObj.transform.localPosition = new Vector3(0, -1, 2);
			
			// Every descendant is moved to the RenderTarget layer, and the mask is built from that
			// layer's index, so the camera draws only this object; layer 9, for example, gives
			// mask 1 << 9 = 512.
			Transform[] tmp = renderObj.GetComponentsInChildren<Transform>();
			foreach(Transform t in tmp)
			{
				t.gameObject.layer = LayerMask.NameToLayer("RenderTarget");
			}
			myCamera.cullingMask = 1 << myCamera.gameObject.layer;
			
			Object.Destroy(renderObj.GetComponent<Monster>());
			
			RenderTexture.active = renderTex; 
			mainTexture = myCamera.targetTexture;
			MakePixelPerfect();

	}
	
	/// <summary>
	/// When an object is already loaded it is returned as is and assetPath is ignored; a failed
	/// load returns null.
	/// </summary>
	public GameObject Load3DParticle(string assetPath, bool offset = true)
	{
		if (renderObj != null)
		{
			return renderObj;
		} 
		renderObj = ResMgr.GetInstance().Load(assetPath, false) as GameObject;
		if (renderObj == null)
		{
			Debug.LogError("UI3D组件中，" + assetPath + "没有加载成功");
			return null;
		}

		renderTex = RenderTexture.GetTemporary(256,256,24,RenderTextureFormat.Default);
		renderTex.hideFlags = HideFlags.DontSave;
		myCamera = new GameObject().AddComponent<Camera>();
		GameObject root = GameObject.Find("UIParticle");
		if (root == null)
		{
			root = new GameObject("UIParticle");
		}
		// Finds the highest local y among UIParticle's children and places the new camera 4 units
		// above it, so children at y 0 and 4 put it at y 8 and the cameras stack upward.
		float y = 0;
		for (int i = 0; i < root.transform.childCount; i++)
		{
			Vector3 v = root.transform.GetChild(i).localPosition;
			if( v.y > y )
			{
				y = v.y;
			}
		}
		myCamera.transform.parent = root.transform;
		myCamera.name = "RenderTargetCamera";
		myCamera.gameObject.layer = LayerMask.NameToLayer("ParticleOn2d");
		myCamera.useOcclusionCulling = false;
		myCamera.clearFlags = CameraClearFlags.SolidColor;
		myCamera.orthographic = true;
		myCamera.orthographicSize = 1.5f;
		myCamera.nearClipPlane = 0.3f;
		myCamera.farClipPlane = 100;
		myCamera.targetTexture = renderTex;
		myCamera.transform.localPosition = new Vector3(0 , y + 4, 0);
		myCamera.cullingMask = 1 << myCamera.gameObject.layer;
		// Zero alpha in the clear colour leaves the texture's background transparent.
		myCamera.backgroundColor = new Color(0,0,0,0);
		
		shader =  Shader.Find("Hidden/Unlit/Premultiplied Colored 2");
		
		renderObj = NGUITools.AddChild(myCamera.gameObject,renderObj);
		renderObj.transform.localRotation = new Quaternion(0, 0, 0, 0);
		if(offset)
		{
			renderObj.transform.localPosition = new Vector3(0, -1, 2);
		}
		else
		{
			renderObj.transform.localPosition = new Vector3(0, 0, 2);
		}
		
		RenderTexture.active = renderTex; 
		mainTexture = myCamera.targetTexture;
		return renderObj; 
	} 
	
	void OnDestroy()
	{
		DestroyParticle();
	}
	
	public void DestroyParticle()
	{
		// The camera is detached from the texture before it is destroyed, and RenderTexture.active
		// is cleared if it still points at this texture before the texture goes back to the
		// temporary pool.
		if(myCamera != null)
		{
			myCamera.targetTexture = null;
			Object.Destroy(myCamera.gameObject);
		}
		if(renderTex != null)
		{
			if(RenderTexture.active == renderTex)
			{
				RenderTexture.active = null;
			}
			RenderTexture.ReleaseTemporary(renderTex);
			renderTex = null;
		}
	}
}
