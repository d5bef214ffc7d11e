using UnityEngine;

/// <summary>
/// Copies the target's position, and optionally its facing, every frame.
/// </summary>
public class FollowTransform : MonoBehaviour {
	
	public Transform targetTransform;
	public bool faceForward = false;
	
	private Transform thisTransform;	
	
	// Use this for initialization
	public void  Start () {
		// Cached once so Update skips the component lookup.
		thisTransform = transform;
	}
	
	// Update is called once per frame
	public void  Update () {
		// targetTransform must be assigned, or this throws every frame.
		thisTransform.position = targetTransform.position;
		if (faceForward)
			thisTransform.forward = targetTransform.forward;
	}
}
