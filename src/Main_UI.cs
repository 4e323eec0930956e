/*
 * Loads one of three scenes at random through the LoadScene singleton when V is pressed, and
 * exposes itself through a lazily found static instance.
 */
using System;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Tools;

public class Main_UI : MonoBehaviour {

	private static Main_UI instance;

	public static Main_UI GetInstance()
	{
		if(!instance)
		{
			instance = (Main_UI)FindObjectOfType(typeof(Main_UI));
			if(!instance)
			{
				Debug.LogError("There needs to be one active MyClass script on a GameObject in your scene.");
			}
		}
		return instance;
	}

	void Update()
	{
		// The instance is set only inside GetInstance, so V does nothing until something has
		// called GetInstance once.
		if(instance == null)
		{
			return;
		}

		if(Input.GetKeyDown(KeyCode.V))
		{
			// The integer Range excludes its upper bound, so sceneN is 0, 1 or 2.
			int sceneN = UnityEngine.Random.Range(0, 3);

			Debug.LogError(sceneN);

			if(sceneN == 2)
			{
				LoadScene.GetInstance().ToDDZ();
			}
			else if(sceneN == 1)
			{
				LoadScene.GetInstance().ToMJ();
			}
			else
			{
				LoadScene.GetInstance().ToCockFight();
			}

		}
	}
}
