using UnityEngine;

/// <summary>
/// A marker's record: state 1 while inside the window, else 0.
/// </summary>
public class BuildingInfo {
	public int id;
	public int state;
	public Transform transRef;
	public Monster building;
}
