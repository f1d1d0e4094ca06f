/*
 * Keeps an eight-point LineRenderer attached to eight transforms: Start sets the point count, and
 * Update copies each transform's world position into its slot every frame, from pos1 at index 0 to
 * pos8 at index 7.
 */
using UnityEngine;

public class lineRenderer : MonoBehaviour
{
    public LineRenderer line;
    public Transform pos1;
    public Transform pos2;
    public Transform pos3;
    public Transform pos4;
    public Transform pos5;
    public Transform pos6;
    public Transform pos7;
    public Transform pos8;

    void Start()
    {
        line.positionCount = 8;
    }

    // Update is called once per frame
    void Update()
    {
        line.SetPosition(0, pos1.position);
        line.SetPosition(1, pos2.position);
        line.SetPosition(2, pos3.position);
        line.SetPosition(3, pos4.position);
        line.SetPosition(4, pos5.position);
        line.SetPosition(5, pos6.position);
        line.SetPosition(6, pos7.position);
        line.SetPosition(7, pos8.position);
    }
}
