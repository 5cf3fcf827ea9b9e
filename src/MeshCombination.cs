/*
 * Merges the meshes of all child MeshFilters into one mesh on this object at Start, hiding the
 * source renderers and using the second filter's shared material; the work is timed with
 * CodeProfiler under the label "Update".
 */
using UnityEngine;
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class MeshCombination : MonoBehaviour {
	
	// Use this for initialization
	void Start () 
	{
		CodeProfiler.Begin("Update");
		CombineMesh();
		CodeProfiler.End("Update");
	}

	void CombineMesh()
	{
		MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();

		// GetComponentsInChildren also returns this object's own MeshFilter, so one slot fewer is
		// allocated.
		CombineInstance[] combine = new CombineInstance[meshFilters.Length - 1];
		
		int i=0;
		for (int j = 0 ; j < meshFilters.Length ; j++)
		{
			if(meshFilters[j].sharedMesh == null)
				continue;
			combine[i].mesh = meshFilters[j].sharedMesh;
			combine[i].transform = meshFilters[j].transform.localToWorldMatrix;
			meshFilters[j].renderer.enabled = false;
			i++;
		}
		
		GetComponent<MeshFilter>().mesh = new Mesh();
		
		//Mesh Merging:
		GetComponent<MeshFilter>().mesh.CombineMeshes(combine);
		GetComponent<MeshFilter>().mesh.Optimize();

		renderer.material = meshFilters[1].renderer.sharedMaterial;
	}
}
