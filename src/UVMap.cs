/*
 * Loads thirty numbered meshes of each of three path kinds from Resources/Mesh and rewrites their
 * UVs at Start.
 */
using UnityEngine;

public class UVMap : MonoBehaviour {

	private Mesh[] XYmesh;
	private Mesh[] XYDownMesh;
	private Mesh[] XZmesh;

	void Start () 
	{
		XYmesh = new Mesh[30];
		XYDownMesh = new Mesh[30];
		XZmesh = new Mesh[30];

		// Names run from 1 to 30 and are stored at index i - 1.
		for(int i = 1; i <= 30; i ++)
		{
			XYmesh[i - 1] =  Resources.Load("Mesh/PathPartXYUp" + i) as Mesh;
			XYDownMesh[i - 1] =  Resources.Load("Mesh/PathPartXYDown" + i) as Mesh;
			XZmesh[i - 1] =  Resources.Load("Mesh/PathPartXZ" + i) as Mesh;
		}

		XYUVChange(XYmesh, 0.235f);
		XYUVChange(XYDownMesh, 1.0f);
		XZUVChange();
	}

	void XYUVChange(Mesh[] XYmesh, float y)
	{
		for(int i = 0; i < XYmesh.Length; i ++)
		{
			Debug.Log("dfgdfg");

			Vector3[] Verticle = XYmesh[i].vertices;
			Vector2[] UV = new Vector2[Verticle.Length];
		
			// Vertices are taken in pairs: both get u from the first vertex's x, and v is y for
			// the first and 0 for the second, for example 0.235 and 0 for the up meshes.
			for(int j = 0; j < UV.Length; j += 2)
			{
				UV[j] = new Vector2(Verticle[j].x, y);	
				UV[j + 1] = new Vector2(Verticle[j].x, 0);
			}
			XYmesh[i].uv = UV;
		}
	}

	void XZUVChange()
	{
		for(int i = 0; i < XZmesh.Length; i ++)
		{
			Vector3[] Verticle = XZmesh[i].vertices;
			Vector2[] UV = new Vector2[Verticle.Length];
			
			for(int j = 0; j < UV.Length; j += 2)
			{
				UV[j] = new Vector2(Verticle[j].x, 0.235f);	
				UV[j + 1] = new Vector2(Verticle[j].x, 1);
			}
			XZmesh[i].uv = UV;
		}
	}

}
