using System;
using System.Collections;
using UnityEngine;

/// Attach this script as a parent to some game objects. The script will then combine the meshes at startup.
/// This is useful as a performance optimization since it reduces the number of objects that need to be drawn.
/// This is usually not such a big deal in Unity 3 but might be more useful in previous versions.

[AddComponentMenu("Mesh/Combine Children")]
public class CombineChildren : MonoBehaviour
{
    public bool generateTriangleStrips = true;

    void Start()
    {
        /// Copy all meshfilters into a array
        Component[] filters = GetComponentsInChildren(typeof(MeshFilter));
        // Meshes are expressed relative to this object, so the combined mesh renders correctly
        // under its transform.
        Matrix4x4 myTransform = transform.worldToLocalMatrix;
        Hashtable materialToMesh = new Hashtable();


        for (int i = 0; i < filters.Length; i++)
        {
            var filter = (MeshFilter)filters[i];
            // Source renderers are disabled after being combined, so children are not drawn twice.
            var curRenderer = filters[i].renderer;
            MeshCombineUtility.MeshInstance instance = new MeshCombineUtility.MeshInstance();
            instance.mesh = filter.sharedMesh;
            // Filters that are disabled, have no renderer, or have no mesh are skipped and keep
            // rendering as they are.
            if (curRenderer != null && curRenderer.enabled && instance.mesh != null)
            {
                // The combined transform maps child local space into this object's local space.
                instance.transform = myTransform * filter.transform.localToWorldMatrix;

                var materials = curRenderer.sharedMaterials;
                for (int m = 0; m < materials.Length; m++)
                {
                    // Extra materials beyond the submesh count reuse the last submesh.
                    instance.subMeshIndex = System.Math.Min(m, instance.mesh.subMeshCount - 1);

                    // One group per material, each of which becomes one combined mesh.
                    var objects = (ArrayList)materialToMesh[materials[m]];
                    if (objects != null)
                    {
                        objects.Add(instance);
                    }
                    else
                    {
                        objects = new ArrayList();
                        objects.Add(instance);
                        materialToMesh.Add(materials[m], objects);
                    }
                }

                curRenderer.enabled = false;
            }
        }

        foreach (DictionaryEntry de in materialToMesh)
        {
            var elements = (ArrayList)de.Value;
            var instances = (MeshCombineUtility.MeshInstance[])elements.ToArray(typeof(MeshCombineUtility.MeshInstance));

            // We have a maximum of one material, so just attach the mesh to our own game object
            if (materialToMesh.Count == 1)
            {
                // Make sure we have a mesh filter & renderer
                if (GetComponent(typeof(MeshFilter)) == null)
                    gameObject.AddComponent(typeof(MeshFilter));

                if (!GetComponent("MeshRenderer"))
                    gameObject.AddComponent("MeshRenderer");

                var filter = (MeshFilter)GetComponent(typeof(MeshFilter));
                // The combined mesh replaces any mesh this object already had.
                filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
                renderer.material = (Material)de.Key;
                // Re-enables rendering, since this object's own renderer may have been disabled in
                // the loop above.
                renderer.enabled = true;
            }
            // We have multiple materials to take care of, build one mesh / gameobject for each material
            // and parent it to this object
            else
            {
                GameObject go = new GameObject("Combined mesh");
                // A child with identity local transform matches the worldToLocal space used above.
                go.transform.parent = transform;
                go.transform.localScale = Vector3.one;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localPosition = Vector3.zero;
                go.AddComponent(typeof(MeshFilter));
                go.AddComponent("MeshRenderer");
                go.renderer.material = (Material)de.Key;
                var filter = (MeshFilter)go.GetComponent(typeof(MeshFilter));
                filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
            }
        }
    }
}
