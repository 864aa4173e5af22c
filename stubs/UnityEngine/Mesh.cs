// Stand-in for the game engine's meshes and renderers: real geometry (one submesh a mesh),
// nothing drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];

        public int subMeshCount { get { return 1; } }

        /// <summary>
        /// The submesh argument is ignored here; Unity returns the triangles of that submesh.
        /// </summary>
        public int[] GetTriangles(int submesh)
        {
            return triangles;
        }

        // One mesh of all the instances, each one's vertices moved by its transform.
        public void CombineMeshes(CombineInstance[] combine)
        {
            var allVertices = new List<Vector3>();
            var allTriangles = new List<int>();
            foreach (CombineInstance instance in combine.Where(i => i.mesh != null))
            {
                int offset = allVertices.Count;
                allVertices.AddRange(instance.mesh.vertices.Select(instance.transform.MultiplyPoint));
                allTriangles.AddRange(instance.mesh.GetTriangles(instance.subMeshIndex).Select(t => t + offset));
            }
            vertices = allVertices.ToArray();
            triangles = allTriangles.ToArray();
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public int subMeshIndex;
        public Matrix4x4 transform;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;

        public Mesh mesh
        {
            // Returns the shared mesh itself; Unity's mesh getter returns a copy owned by this
            // filter.
            get { return sharedMesh; }
            set { sharedMesh = value; }
        }
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];

        public Material material
        {
            // Returns the shared first material; Unity's getter copies it for this renderer.
            get { return sharedMaterials.FirstOrDefault(); }
            set { sharedMaterials = new[] { value }; }
        }

        // The world box of the object's mesh.
        public Bounds bounds
        {
            get
            {
                Matrix4x4 toWorld = transform.localToWorldMatrix;
                Vector3[] points = GetComponent<MeshFilter>().sharedMesh.vertices.Select(toWorld.MultiplyPoint).ToArray();
                var min = new Vector3(points.Min(p => p.x), points.Min(p => p.y), points.Min(p => p.z));
                var max = new Vector3(points.Max(p => p.x), points.Max(p => p.y), points.Max(p => p.z));
                return new Bounds { center = (min + max) / 2, size = max - min };
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }
}
