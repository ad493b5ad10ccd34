using UnityEngine;

public class RotateAroundScript:MonoBehaviour {

	public Transform RotatePoint;
	public Vector3 RotateVector = new Vector3(0.0f,1.0f,0.0f);
    public float Speed = 1.0f;

	// Use this for initialization
	void Start () {
		
	}
    
	// Update is called once per frame
	void Update () {
		// Speed is in degrees per second around the axis through RotatePoint.
		transform.RotateAround(RotatePoint.position, RotateVector, Speed * Time.deltaTime);
	}
}
