/*
 * Scrolls the first trail material's main texture horizontally every frame, using the material
 * that Start caches before Update runs.
 */
using UnityEngine;

public class UVScroll2 : MonoBehaviour {
	public float scrollSpeed;

	public float countX;
	float ofsX = 0;
	Material mat;
	void Start()
	{
		mat = GetComponent<TrailRenderer>().materials[0];
	}

	void Update()
	{
		float dt = Time.deltaTime * scrollSpeed;
		ofsX += dt * countX;
		ofsX %= 1;
		
		
		mat.SetTextureOffset("_MainTex", new Vector2(ofsX, 0));
	}
}
