/*
 * On each left click that hits this object's own collider within 100 units, spawns prefabRoad at
 * the hit point. It gives the road a freshly built flat quad mesh in the XZ plane, rendered with
 * matWall and without shadows.
 */
using UnityEngine;

public class MeshTutor : MonoBehaviour {

    public Material matWall;
    public GameObject prefabRoad;
	
    // Update is called once per frame
    void Update () {
		// Handle the road building
		if (Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			if (GetComponent<Collider>().Raycast(ray, out hit, 100.0f)) {
				CreateRoad(hit.point);
			}
		}
    }
	

	private void CreateRoad(Vector3 roadStart) {
		GameObject road = Instantiate(prefabRoad);
		// Lifts the road 0.01 above the surface so it does not flicker against the surface it lies
		// on.
		road.transform.position = roadStart + new Vector3(0, 0.01f, 0);
	
		float width = 1f;
	
		// vertices
		Vector3[] vertices = new Vector3[] {
			new Vector3(0, 0, -width/2),
			new Vector3(0, 0, width/2),
			new Vector3(1, 0, width/2),
			new Vector3(1, 0, -width /2) 
		};
	
		// triangles
		int[] triangles = new int[] {
			0, 1, 2, 2, 3, 0
		};
	
		// uv
		Vector2[] uv = new Vector2[] {
			new Vector2(0, 0),
			new Vector2(1, 0),
			new Vector2(1, 1),
			new Vector2(0, 1)
		};
	
		// normals
		Vector3[] normals = new Vector3[] {
			Vector3.up,
			Vector3.up,
			Vector3.up,
			Vector3.up
		};
	
		// create mesh
		Mesh mesh = new Mesh();
		// The quad spans x from 0 to 1 and z from −0.5 to 0.5, so it extends one unit along local
		// +x from the click point, centred across it.
		mesh.vertices = vertices;
		mesh.triangles = triangles;
		mesh.uv = uv;
		mesh.normals = normals;
	
		// Each click builds a separate Mesh object for the new road.
		road.GetComponent<MeshFilter>().mesh = mesh;
		
		MeshRenderer render = road.GetComponent<MeshRenderer>();
		render.material = matWall;
		// The road is a flat surface overlay, so shadow casting is turned off.
		render.castShadows = false;
	}
}
