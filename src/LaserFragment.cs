/*
 * Draws one straight segment with the attached LineRenderer, copying the startPos and endPos that
 * Laser sets into its two points each frame.
 */
using UnityEngine;

public class LaserFragment : MonoBehaviour
{
    private void Start()
    {
        this.line = base.GetComponent<UnityEngine.LineRenderer>();
        this.line.SetPosition(0, this.startPos);
        this.line.SetPosition(1, this.endPos);
    }

    private void Update()
    {
        this.line.SetPosition(0, this.startPos);
        this.line.SetPosition(1, this.endPos);
    }

    public Vector3 startPos;

    public Vector3 endPos;

    public LineRenderer line;
}
