using UnityEngine;

/// <summary>
/// The cubic Bezier curve that starts at p0, ends at p3 and is pulled toward p1 and p2.
/// </summary>
public class Bezier {
    public Vector3 p0, p1, p2, p3;
    public float ti;

    public Bezier(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3) {
        Set(p0, p1, p2, p3);
    }

    public void Set(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3) {
        this.p0 = p0;
        this.p1 = p1;
        this.p2 = p2;
        this.p3 = p3;
    }

    /// <summary>
    /// The point at t, from 0 (p0) to 1 (p3).
    /// </summary>
    public Vector3 Lerp(float t) {
        float u = 1 - t;
        return u * u * u * p0 + 3 * u * u * t * p1 + 3 * u * t * t * p2 + t * t * t * p3;
    }
}
