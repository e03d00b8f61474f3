/*
 * Every frame, even in edit mode, bakes the skinned mesh and moves child i to baked vertex i,
 * skipping vertices whose x is NaN.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Puppet2D_Bakedmesh : MonoBehaviour {
    public SkinnedMeshRenderer skin;
    
    void Start () {
	   skin = transform.GetComponent<SkinnedMeshRenderer>();
    }
    void Update () {
        if (skin){
    	    Mesh mesh = new Mesh();
		    skin.BakeMesh(mesh);
		
		    int i = 0;
            // Children map to vertices by sibling order, so this needs at least as many vertices
            // as children.
            foreach (Transform child in transform){
                if (!float.IsNaN(mesh.vertices[i].x)){
			        child.localPosition = mesh.vertices[i];
		        } else {
			        Debug.LogWarning("vertex " + i + " is corrupted");
		        }
                i++;
	        }
	        DestroyImmediate(mesh);
        }
    }
}
