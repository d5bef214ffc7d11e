/*
 * Each frame before culling, this replaces the camera's near clipping plane with a plane through
 * the plane Transform's position, facing world down. Geometry on one side of that plane is clipped
 * away. OnPreCull builds the plane in camera space, and CalculateObliqueMatrix rewrites the
 * projection's third row to match it.
 */
using UnityEngine;

public class ObliqueNear : MonoBehaviour {
	
	public Transform plane;
	
	public Matrix4x4 CalculateObliqueMatrix (Matrix4x4 projection, Vector4 clipPlane) {
		Vector4 q = new Vector4(); 
		q = projection.inverse * 
			new Vector4(
				Mathf.Sign(clipPlane.x),
				Mathf.Sign(clipPlane.y),
				1.0f,
				1.0f
			);
		// q is the camera-space point whose clip coordinates take the signs of the plane's x and y
		// at z = w = 1. Scaling the plane by 2 over its dot with q places that point on the far
		// plane once the third row is replaced.
		Vector4 c = clipPlane * (2.0F / (Vector4.Dot (clipPlane, q)));
		
		// third row = clip plane - fourth row
		projection[2] = c.x - projection[3];
		projection[6] = c.y - projection[7];
		projection[10] = c.z - projection[11];
		projection[14] = c.w - projection[15];
		
		return projection;
	}
	
	public void OnPreCull () {
		Matrix4x4 projection = camera.projectionMatrix;
		Matrix4x4 viewMatrix = camera.worldToCameraMatrix;
		
		Vector3 cpos = viewMatrix.MultiplyPoint(plane.position);

		
		Vector3 cnormal = viewMatrix.MultiplyVector(-Vector3.up);
		cnormal.Normalize();
		Vector4 cplane = cnormal;
		// The plane's w is minus the normal's dot with the point, so the plane passes through
		// cpos. For example, a normal of (0,-1,0) and cpos of (0,2,5) give w = 2.
		cplane.w = - Vector3.Dot(cnormal, cpos);		
		
		camera.projectionMatrix = CalculateObliqueMatrix(
			projection,
			cplane	
		);
	}
}
