/*
 * Keeps a quadratic Bezier arc from a start point to a target, with the control point raised above
 * the midpoint by half their distance. The arc is rebuilt whenever the target differs from its
 * last recorded position. Start and target come from the assigned transforms, or else from the
 * stored positions. Optional preview spheres are laid along the arc and parked far away when
 * hidden. Bezier3 evaluates the curve.
 */
using UnityEngine;

public class SplineMove:MonoBehaviour {
    public Transform start;
    public Vector3 startPos;
    public Transform target;
    public Vector3 targetPos;
    public int SpheresCount;

    private Vector3 targetLastPosition;
    private Vector3 center;
    public Bezier3 curve;
    private float timer;
    private bool isPreviewEnabled;

    public GameObject spherePrefab;
    public bool displayPreview;
    GameObject[] spheres;

    void Start() {

        // Scenes at build index 5 or higher override SpheresCount with 40.
        if(Application.loadedLevel >= 5)
            SpheresCount = 40;

        if(start != null) {
            startPos = start.position;
        }
        else {
            // A zero startPos counts as unset and is replaced by this object's position.
            if(startPos == Vector3.zero)
                startPos = transform.position;
        }
        if(target != null) {
            targetPos = target.position;
        }

        changeBezier();

        if(!displayPreview)
            isPreviewEnabled = false;
        else {
            // With displayPreview on, the spheres are created here, but isPreviewEnabled stays
            // false until ShowPreview is called.
            spheres = new GameObject[SpheresCount];
            for(int i = 0; i < SpheresCount; i++)
                spheres[i] = (GameObject)Instantiate(spherePrefab, new Vector3(-9999, -9999, -9999), Quaternion.identity);
        }

        if(target != null) {
            targetLastPosition = target.position;
        }
        else {
            targetLastPosition = targetPos;
        }
    }

    void Update() {

        if(target != null) {
            targetPos = target.position;
        }

        if(start != null) {
            if(start.position != startPos)
                startPos = start.position;
        }

        // targetLastPosition is refreshed only while the preview is enabled. With the preview off,
        // the curve is rebuilt on every frame after the target first moves.
        if(targetPos != targetLastPosition)
            changeBezier();

        if(isPreviewEnabled) {
            if(targetPos != targetLastPosition) {
                for(int i = 0; i < spheres.Length; i++) {
                    // Spreads t over 0..1; with 40 spheres it steps 0.025, so the last sphere sits
                    // at t 0.975.
                    spheres[i].transform.position = curve.GetPoint(i * 0.1f / (spheres.Length / 10.0f));
                }

            }

            if(target != null) {
                targetLastPosition = target.position;
            }
            else {
                targetLastPosition = targetPos;
            }
        }


    }

    void changeBezier() {
        // For start (0,0,0) and target (4,0,0), the distance is 4, the midpoint is (2,0,0) and the
        // control point is (2,2,0). The curve then peaks at (2,1,0) at t 0.5.
        Vector3 dif = targetPos - startPos;
        Vector3 mid = Vector3.MoveTowards(startPos, targetPos, dif.magnitude / 2);
        // The lift is always along world up, so a start and target one directly above the other
        // get a control point on their line.
        center = mid + Vector3.up * dif.magnitude / 2.0f;

        curve = new Bezier3(startPos, center, targetPos);
    }

    public void ShowPreview() {
        // The spheres are created lazily when Start did not already make them.
        if(spheres == null) {
            spheres = new GameObject[SpheresCount];
            for(int i = 0; i < SpheresCount; i++)
                spheres[i] = (GameObject)Instantiate(spherePrefab, new Vector3(-9999, -9999, -9999), Quaternion.identity);
        }
        isPreviewEnabled = true;
    }

    public void HidePreview() {
        isPreviewEnabled = false;
        // Expects spheres to exist, created either by Start with displayPreview or by ShowPreview.
        for(int i = 0; i < spheres.Length; i++) {
            spheres[i].transform.position = new Vector3(-9999, -9999, -9999);
        }
    }
}

public class Bezier3 {

    public Vector3 a;
    public Vector3 b;
    public Vector3 c;

    public Bezier3(Vector3 a, Vector3 b, Vector3 c) {
        this.a = a; this.b = b; this.c = c;
    }

    /// <summary>
    /// This is the quadratic Bernstein form: t 0 returns a, t 1 returns c, and values outside 0..1
    /// extrapolate past the ends.
    /// </summary>
    public virtual Vector3 GetPoint(float t) {
        float oneMinusT = 1.0f - t;
        float oneMinusTSq = oneMinusT * oneMinusT;
        float twoTOneMinusT = 2.0f * t * oneMinusT;
        float tSq = t * t;
        return new Vector3(
            a.x * oneMinusTSq + b.x * twoTOneMinusT + c.x * tSq,
            a.y * oneMinusTSq + b.y * twoTOneMinusT + c.y * tSq,
            a.z * oneMinusTSq + b.z * twoTOneMinusT + c.z * tSq);
    }

}
