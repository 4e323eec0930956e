/*
 * Scrolls this object's main texture offset every frame, wrapping each axis with modulo 1 so the
 * offset stays between -1 and 1.
 */
using UnityEngine;

public class UVScroll : MonoBehaviour {
	public float scrollSpeed;

	public float countX;
	public float countY;
	float ofsX = 0;
	float ofsY = 0;
	void Start()
	{

	}
	
	void Update()
	{
		float dt = Time.deltaTime * scrollSpeed;
		ofsX += dt * countX;
		ofsX %= 1;
		
		ofsY += dt * countY;
		ofsY %= 1;
		
		renderer.material.SetTextureOffset("_MainTex", new Vector2(ofsX, ofsY));
	}
}
