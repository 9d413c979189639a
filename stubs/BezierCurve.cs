// Stand-in for the outside BezierCurve component, which no registry serves: a Bezier curve whose
// control points are its child transforms, in order.
using System.Linq;
using UnityEngine;

public class BezierCurve : MonoBehaviour
{
    public Vector3 GetPointAt(float t)
    {
        // De Casteljau: blend neighbouring points until one is left.
        Vector3[] points = transform.children.Select(c => c.position).ToArray();
        for (int n = points.Length - 1; n > 0; n--)
        {
            for (int i = 0; i < n; i++)
            {
                points[i] = points[i] * (1 - t) + points[i + 1] * t;
            }
        }
        return points[0];
    }
}
