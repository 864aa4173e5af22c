// Replacement for the mesh combining helper CombineChildren uses, handing the work on to
// Mesh.CombineMeshes. Meshes are triangle lists, so no strips are made.
using System.Linq;
using UnityEngine;

public class MeshCombineUtility
{
    public struct MeshInstance
    {
        public Mesh mesh;
        public int subMeshIndex;
        public Matrix4x4 transform;
    }

    public static Mesh Combine(MeshInstance[] combines, bool generateStrips)
    {
        var mesh = new Mesh();
        mesh.CombineMeshes(combines.Select(i => new CombineInstance { mesh = i.mesh, subMeshIndex = i.subMeshIndex, transform = i.transform }).ToArray());
        return mesh;
    }
}
