/*
 * Pushes the rigidbody with device tilt, then rotates the object to match the distance it
 * travelled, so it looks like a rolling ball.
 */
using UnityEngine;

[RequireComponent (typeof (Rigidbody))]
public class RollABall : MonoBehaviour {
	public Vector3 tilt = Vector3.zero;
	public float speed = 0f;
	private float circ;
	private Vector3 previousPosition;
	
	// Use this for initialization
	public void Start () {
		// The circumference uses the collider's x half-extent as the radius.
		circ = 2f * Mathf.PI * collider.bounds.extents.x;
		previousPosition = transform.position;
	}
	
	// Update is called once per frame
	public void Update () {
		// Device y maps to world -x, and device x maps to world z.
		tilt.x = -Input.acceleration.y;
		tilt.z = Input.acceleration.x;
		rigidbody.AddForce(tilt * speed * Time.deltaTime);
	}
	
	public void LateUpdate () {
		
		Vector3 deltaPosition = transform.position - previousPosition;
		// The movement becomes a horizontal axis at right angles to it. Moving one circumference
		// gives 360 degrees: with circ 3.14, moving 0.314 along x gives -36 degrees about z.
		deltaPosition = new Vector3(deltaPosition.z, 0, -deltaPosition.x);
		transform.Rotate(deltaPosition / circ * 360, Space.World);
		// save position for next frame
		previousPosition = transform.position;
	}
}
