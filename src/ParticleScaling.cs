/*
 * Finds every child particle system whose world scale is not one, keeps its renderer and swaps
 * recognised stock particle shaders for scale-aware variants, looked up by name first and loaded
 * from Resources if that fails. Whenever the object is about to render, those renderers' materials
 * receive the object's position, world scale and the current camera's view matrix and inverse. A
 * positive life counts down each frame; when it reaches zero the systems are cleared, the object
 * is deactivated, its scale is reset, it is reparented under the particle manager and its Awake
 * layer is restored. GetDuration reads the systems array filled in Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticleScaling : MonoBehaviour {
	
	public float life;
	
	ParticleSystem[] systems;
	
	public int oriLayer = 0;
	
	/// <summary>
	/// Holds only renderers of systems with a non-unit world scale; it is filled in Start and read
	/// on every render callback.
	/// </summary>
	List<Renderer> rendererList = new List<Renderer>();
	
	public void OnWillRenderObject() {
		for (int i = 0; i < rendererList.Count; ++i) {
			rendererList[i].material.SetVector("_Center", transform.position);
			rendererList[i].material.SetVector("_Scaling", transform.lossyScale);
			// Camera.current is the camera now rendering, so each camera gets its own matrices.
			rendererList[i].material.SetMatrix("_Camera", Camera.current.worldToCameraMatrix);
			rendererList[i].material.SetMatrix("_CameraInv", Camera.current.worldToCameraMatrix.inverse);
		}	
	}
	
	void Awake() {
		oriLayer = gameObject.layer;
	}

	// Use this for initialization
	void Start () {
		systems = gameObject.GetComponentsInChildren<ParticleSystem>();
		
		for (int i = 0; i < systems.Length; ++i) {
			if (systems[i].transform.lossyScale != Vector3.one) {
				Renderer renderer = systems[i].renderer;
				
				// The renderer is added before the material checks, so it still gets the uniforms
				// even when its shader is left unchanged.
				rendererList.Add(renderer);
				
				if (renderer.material == null) {
					continue;
				}
				
				if (renderer.material.shader == null) {
					continue;
				}
				
				if (renderer.material.shader.name == "Particles/Additive"
					|| renderer.material.shader.name == "Mobile/Particles/Additive") {
					Shader shader = Shader.Find("Particle Scale/Additive");
					if (shader == null) {
						shader = Resources.Load("Shader/Particle Scale/Particle Add", typeof(Shader)) as Shader;
					}
					renderer.material.shader = shader;
				}
				else if (renderer.material.shader.name == "Particles/Additive (Soft)") {
					Shader shader = Shader.Find("Particle Scale/Additive (Soft)");
					if (shader == null) {
						shader = Resources.Load("Shader/Particle Scale/Particle AddSmooth", typeof(Shader)) as Shader;
					}
					renderer.material.shader = shader;
				}
				else if (renderer.material.shader.name == "Particles/Alpha Blended"
					|| renderer.material.shader.name == "Mobile/Particles/Alpha Blended") {
					Shader shader = Shader.Find("Particle Scale/Alpha Blended");
					if (shader == null) {
						shader = Resources.Load("Shader/Particle Scale/Particle Alpha Blend", typeof(Shader)) as Shader;
					}
					renderer.material.shader = shader;
				}
			}	
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Zero or negative life means no countdown, so the object stays active.
		if (life > 0) {
			life -= Time.deltaTime;
			
			if (life <= 0)	{
				for (int i = 0; i < systems.Length; ++i) {
					systems[i].Clear();
				}
				gameObject.SetActive(false);
				gameObject.transform.localScale = Vector3.one;
				gameObject.transform.parent = ParticleSystemMgr.GetInstance().transParticleSystems;
				
				if (oriLayer != gameObject.layer) {
					GlobalFunctions.SetLayer(gameObject, oriLayer);
				}
			}
		}
	}
	
	public float GetDuration() {
		float duration = 0;
		foreach (ParticleSystem ps in systems) {
			// Systems with emission disabled are ignored, but one enabled looping system makes the
			// whole result -1.
			if (!ps.enableEmission) {
				continue;
			}
			
			if (ps.loop) {
				return -1;
			}
			
			float current = 0;
			// With startDelay 0.5, duration 2 and startLifetime 1, a rate of 0 gives 1.5 and a
			// positive rate gives 2.5; the largest value over all systems is returned, or 0 if
			// none count.
			if (ps.emissionRate <= 0) {
				current = ps.startDelay + ps.startLifetime;
			}
			else {
				current = ps.startDelay + Mathf.Max(ps.duration, ps.startLifetime);
			}
			
			if (current > duration) {
				duration = current;
			}
		}
		
		return duration;		
	}
}
