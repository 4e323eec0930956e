using UnityEngine;

public class ParticleScroll : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// A tiny life makes ParticleScaling recycle the object on the next frame.
		if (transform.position.z < -15)
		{
			gameObject.GetComponent<ParticleScaling>().life = 0.01f;
			return;
		}
		transform.Translate(Vector3.forward * OceanScroll.GetInstance().speed * -0.2f * Time.deltaTime, Space.World);
	}
}
