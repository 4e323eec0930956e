/*
 * Serializable record pairing an id with a path number and a speed.
 */
using System;
using UnityEngine;

[Serializable]
public class FlyPath
{
	[SerializeField]
	public int id;
	[SerializeField]
	public int path;
	[SerializeField]
	public float speed;
}
