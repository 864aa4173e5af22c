/*
 * Checks the two mesh-merging scripts, CombineChildren and CombineMeshes, on one-triangle children
 * built by Triangle. Each test runs one frame and then inspects the merged result: its triangle
 * indices, chosen vertices as transformed from the children, the materials, and which of the
 * source objects are still drawn or active.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MeshTests : Scene
{
    // A one-triangle mesh with a renderer, under parent at localPosition.
    static GameObject Triangle(GameObject parent, Vector3 localPosition, params Material[] materials)
    {
        var go = new GameObject("Triangle");
        go.transform.parent = parent.transform;
        go.transform.localPosition = localPosition;
        // Vertices (0,0,0), (1,0,0) and (0,1,0) make one triangle, so each merged source adds
        // three vertices and three indices.
        go.AddComponent<MeshFilter>().sharedMesh = new Mesh
        {
            vertices = new[] { Vector3.zero, new Vector3(1, 0, 0), Vector3.up },
            triangles = new[] { 0, 1, 2 }
        };
        go.AddComponent<MeshRenderer>().sharedMaterials = materials;
        return go;
    }

    [Fact]
    public void CombineChildrenWithOneMaterialPutsTheMeshOnItself()
    {
        var parent = new GameObject("Parent");
        // The parent's position and scale do not show up in the merged vertices below, which are
        // in the parent's own space.
        parent.transform.localPosition = new Vector3(10, 0, 0);
        parent.transform.localScale = new Vector3(2, 2, 2);
        parent.AddComponent<CombineChildren>();
        var material = new Material();
        GameObject first = Triangle(parent, Vector3.zero, material);
        GameObject second = Triangle(parent, new Vector3(0, 0, 3), material);
        // Rotated 90° about z and moved 3 along z, the second triangle's vertices become (0,0,3),
        // (0,1,3) and (-1,0,3), the values checked as merged vertices 3 to 5.
        second.transform.localRotation = Quaternion.Euler(0, 0, 90);
        // The disabled renderer, the missing mesh and the object with no renderer are all left
        // out, so only two triangles, six indices, are merged.
        GameObject hidden = Triangle(parent, Vector3.zero, material);
        hidden.renderer.enabled = false;
        Triangle(parent, Vector3.zero, material).GetComponent<MeshFilter>().sharedMesh = null;
        new GameObject("No renderer").AddComponent<MeshFilter>().transform.parent = parent.transform;

        PlayerLoop.RunFrame(0.02f);
        Mesh mesh = parent.GetComponent<MeshFilter>().sharedMesh;
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, mesh.triangles);
        Near(new Vector3(0, 0, 3), mesh.vertices[3]);
        Near(new Vector3(0, 1, 3), mesh.vertices[4]);
        Near(new Vector3(-1, 0, 3), mesh.vertices[5]);
        Assert.Same(material, parent.renderer.material);
        Assert.True(parent.renderer.enabled);
        // The merged sources' renderers are turned off, and the hidden one stays off.
        Assert.False(first.renderer.enabled);
        Assert.False(second.renderer.enabled);
        Assert.False(hidden.renderer.enabled);
    }

    [Fact]
    public void CombineChildrenMakesOneChildPerMaterial()
    {
        var parent = new GameObject("Parent");
        parent.AddComponent<CombineChildren>();
        Material red = new Material(), blue = new Material();
        Triangle(parent, Vector3.zero, red);
        // With two materials on the second triangle, one combined child is made for each material.
        Triangle(parent, new Vector3(5, 0, 0), red, blue);

        PlayerLoop.RunFrame(0.02f);
        MeshFilter[] combined = parent.transform.GetComponentsInChildren<MeshFilter>().Where(f => f.gameObject.name == "Combined mesh").ToArray();
        Assert.Equal(2, combined.Length);
        MeshFilter redMesh = combined.Single(f => f.renderer.material == red);
        MeshFilter blueMesh = combined.Single(f => f.renderer.material == blue);
        // The red mesh holds both triangles, six vertices. The blue one starts at the second
        // triangle's offset (5,0,0) and is parented to the parent, which gets no MeshFilter of its
        // own.
        Assert.Equal(6, redMesh.mesh.vertices.Length);
        Near(new Vector3(5, 0, 0), blueMesh.mesh.vertices[0]);
        Assert.Same(parent.transform, blueMesh.transform.parent);
        Assert.Null(parent.GetComponent<MeshFilter>());
    }

    [Fact]
    public void CombineMeshesPutsAllMeshesInWorldSpaceOnItself()
    {
        var parent = new GameObject("Parent");
        parent.AddComponent<CombineMeshes>();
        // Adding CombineMeshes brings a MeshRenderer with it.
        Assert.NotNull(parent.GetComponent<MeshRenderer>());
        var child = new GameObject("Child");
        child.transform.parent = parent.transform;
        child.transform.localPosition = new Vector3(0, 4, 0);
        GameObject first = Triangle(child, Vector3.zero);
        GameObject second = Triangle(parent, new Vector3(2, 0, 0));

        PlayerLoop.RunFrame(0.02f);
        Mesh mesh = parent.GetComponent<MeshFilter>().mesh;
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, mesh.triangles);
        // The triangle under the child at (0,4,0) starts at (0,4,0); the second, moved by (2,0,0),
        // has its (1,0,0) vertex at (3,0,0).
        Near(new Vector3(0, 4, 0), mesh.vertices[0]);
        Near(new Vector3(3, 0, 0), mesh.vertices[4]);
        // The sources are deactivated while the parent stays active.
        Assert.True(parent.active);
        Assert.False(first.active);
        Assert.False(second.active);
    }
}
