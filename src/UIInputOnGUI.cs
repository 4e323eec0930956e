using UnityEngine;

/// <summary>
/// Unity adds a UIInput to the object if one is missing.
/// </summary>
[RequireComponent(typeof(UIInput))]
public class UIInputOnGUI : MonoBehaviour
{
}
