using UnityEngine; 
using System.Collections.Generic; 

[RequireComponent (typeof(MeshCollider))] 
public class PlatformCollision: MonoBehaviour { 

	public bool topCollision = true; 
	public float maxAngle = 45; 
	//Max angle for the collision detection

	void Start () { 
		float maxAngleCos = Mathf.Cos(maxAngle * Mathf.Deg2Rad); 

		MeshCollider collider = GetComponent (typeof(MeshCollider)) as MeshCollider; 
		if (collider == null) { 
			Debug.LogError ("PlatformCollision needs a MeshCollider"); 
			return; 
		} 

		// Create a new triangle mesh 
		Mesh newMesh = new Mesh (); 
		// Get the points in the mesh 
		Vector3[] verts = collider.sharedMesh.vertices; 
		// Get a list of triangle points in the mesh 
		List <int> triangles = new List<int> (collider.sharedMesh.triangles); 
		// Go backwards through the list so we can remove triangles from said list 
		for (int i = triangles.Count - 1; i >= 0; i -= 3) { 
			// Calculate the apoint of each triangle and a normal vector for it 
			Vector3 p0 = transform.TransformPoint (verts [triangles [i - 2]]); 
			Vector3 p1 = transform.TransformPoint (verts [triangles [i - 1]]); 
			Vector3 p2 = transform.TransformPoint (verts [triangles [i - 0]]); 
			// The cross order sets which way the normal points; swapping the operands flips it,
			// and the up/down test would then select the opposite faces.
			Vector3 normal = Vector3.Cross (p2 - p1, p0 - p1).normalized; 
			// Compare the angle between the existing triangle and the top direction 
			if (topCollision && Vector3.Dot (normal, Vector3.up) <= maxAngleCos 
			    || !topCollision && Vector3.Dot (normal, -Vector3.up) <= maxAngleCos) { 
				// Remove this triangle 
				triangles.RemoveAt (i 
				                    ); 
				// Indices are removed highest first so i-1 and i-2 still point at the same
				// triangle's entries.
				triangles.RemoveAt (i - 1); 
				triangles.RemoveAt (i - 2); 
			} 
		} 
		// Set the mesh triangles back to the collider 
		newMesh.vertices = verts; 
		newMesh.triangles = triangles.ToArray (); 
		// Replaces the shared collider mesh with a new one holding only the triangles that pass
		// the angle test.
		collider.sharedMesh = newMesh; 
	} 

}
