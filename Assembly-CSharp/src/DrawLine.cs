/*
 * Builds a grid of two-point LineRenderer copies at height HeightY under the Lines transform, and
 * destroys them when disabled or when bDraw is off. DrawLines creates the grid only while m_Lines
 * is empty, so a second call keeps the existing lines.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DrawLine : MonoBehaviour
{
    public GameObject Line;
    public float HeightY = 10f;
    public Transform Lines;
    public float ColStep;
    public float RowStep;
    public float MaxWidth;
    public float MaxHeight;
    public bool bDraw;
    private List<GameObject> m_Lines = new List<GameObject>();

    void Start()
    {
        
    }

    private void OnDisable()
    {
        this.ClearLines();
    }
    private void ClearLines()
    {
        for (int i = 0; i < m_Lines.Count; ++i)
        {
            if (m_Lines[i])
            {
                DestroyImmediate(m_Lines[i]);
            }
        }
        m_Lines.Clear();
    }
    public void DrawLines()
    {
        if (!bDraw)
        {
            this.ClearLines();
            return;
        }
        if (m_Lines.Count == 0)
        {
            // These lines run parallel to z, at x from -MaxWidth/2 in ColStep steps; e.g. MaxWidth
            // 4 and ColStep 2 give x = -2, 0, 2. The steps must be positive for the loop to end.
            for (float x = -MaxWidth / 2; x <= MaxWidth / 2; x += ColStep)
            {
                doDrawLine(x, MaxHeight / 2);
            }

            for (float z = -MaxHeight / 2; z <= MaxHeight / 2; z += RowStep)
            {
                doDrawLine(MaxWidth / 2, z, true);
            }
        }
    }
    private void doDrawLine(float x, float z, bool translate = false)
    {
        GameObject obj = Object.Instantiate(Line);
        obj.transform.parent = this.Lines;
        m_Lines.Add(obj);
        var lineCom = obj.GetComponent<LineRenderer>();

        Vector3[] pos = new Vector3[2];
        // With translate, the line runs along x at depth z, from x to -x.
        pos[0].x = x; pos[0].y = HeightY; pos[0].z = translate ? z : -z;
        pos[1].x = translate ? -x : x; pos[1].y = HeightY; pos[1].z = z;
        lineCom.SetPosition(0, pos[0]);
            lineCom.SetPosition(1, pos[1]);

    }
}
