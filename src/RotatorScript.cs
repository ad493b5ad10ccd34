/*
 * Spins the object each frame by Speed degrees per second around RotateVector, pivoting on its own
 * position or on its renderer's bounds center.
 */
using UnityEngine;

public class RotatorScript:MonoBehaviour {

    public Vector3 RotateVector = new Vector3(0.0f, 1.0f, 0.0f);
    public float Speed = 1.0f;
    public bool BoundsCenterMode;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        if(BoundsCenterMode) {
            // The bounds center pivots around the visible mesh even when the transform origin is
            // elsewhere. This mode needs a renderer on the object.
            transform.RotateAround(renderer.bounds.center, RotateVector, Speed * Time.deltaTime);
        }
        else {
            transform.RotateAround(transform.position, RotateVector, Speed * Time.deltaTime);
        }
    }
}
