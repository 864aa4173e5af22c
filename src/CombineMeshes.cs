/*
 * At start it merges the meshes of all MeshFilters in its hierarchy into a new mesh on its own
 * filter. Each is baked with its world transform. Its own filter is among them and gets
 * deactivated too, so the last line reactivates this object.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class CombineMeshes : MonoBehaviour
{

// Use this for initialization
    void Start ()
    {


		   
		MeshFilter [] meshFilters = GetComponentsInChildren<MeshFilter>();
		CombineInstance[] combine = new CombineInstance[meshFilters.Length];
		
		for(int x = 0 ; x < meshFilters.Length; x++){
			combine[x].mesh = meshFilters[x].sharedMesh;
			combine[x].transform = meshFilters[x].transform.localToWorldMatrix; 
			meshFilters[x].gameObject.active = false;
		}
		
		transform.GetComponent<MeshFilter>().mesh = new Mesh();	        
		transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);   
        transform.gameObject.active = true;
		
    }
}
