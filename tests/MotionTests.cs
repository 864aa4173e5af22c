/*
 * Checks the motion scripts by running frames of known length and tracing positions and angles. It
 * covers the camera's tilt after Rotate, spinning in place or about a mesh's bounds centre,
 * orbiting a point, the spline to a target with its preview spheres, and a scrolling water
 * texture.
 */
using UnityEngine;
using Xunit;

public class MotionTests : Scene
{
    /// <summary>
    /// Maps an Euler angle from [0, 360) to (-180, 180], so 358 becomes -2 and tilts either way can
    /// be compared.
    /// </summary>
    static float Signed(float degrees)
    {
        return degrees > 180 ? degrees - 360 : degrees;
    }

    [Fact]
    public void CameraTiltsSwingsAndComesBackThenStops()
    {
        var camera = new GameObject("Camera").AddComponent<CameraRotator>();
        camera.Speed = 10;
        // One frame runs before Rotate, which vibrates the handheld once.
        PlayerLoop.RunFrame(0.02f);
        int vibrations = Handheld.vibrations;
        camera.Rotate();
        Assert.Equal(vibrations + 1, Handheld.vibrations);
        float min = 0, max = 0;
        // Over 500 frames, 10 s in all, the tilt about z reaches between 2 and 2.3 degrees each
        // way and then settles between -0.3 and 0.
        for (int frame = 0; frame < 500; frame++)
        {
            PlayerLoop.RunFrame(0.02f);
            float angle = Signed(camera.transform.rotation.eulerAngles.z);
            min = System.Math.Min(min, angle);
            max = System.Math.Max(max, angle);
        }
        Assert.InRange(min, -2.3f, -2);
        Assert.InRange(max, 2, 2.3f);
        Assert.InRange(Signed(camera.transform.rotation.eulerAngles.z), -0.3f, 0);
    }

    [Fact]
    public void RotatorSpinsAboutItsPositionOrItsBoundsCentre()
    {
        var spinner = new GameObject("Spinner");
        spinner.transform.localPosition = new Vector3(1, 0, 0);
        var rotator = spinner.AddComponent<RotatorScript>();
        rotator.Speed = 90;
        // At 90° per second, one second about y turns forward from +z to +x while the position
        // stays put.
        PlayerLoop.RunFrame(1);
        Near(new Vector3(1, 0, 0), spinner.transform.position);
        Near(new Vector3(1, 0, 0), spinner.transform.forward);

        spinner.transform.localRotation = Quaternion.identity;
        // The mesh spans local x from 1 to 3, so with the object at x 1 its bounds centre is at
        // world (3,0,0).
        spinner.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { new Vector3(1, 0, 0), new Vector3(3, 0, 0) } };
        spinner.AddComponent<MeshRenderer>();
        rotator.BoundsCenterMode = true;
        // Two seconds are 180° about that centre: (1,0,0) swings to (5,0,0) and forward turns to
        // -z.
        PlayerLoop.RunFrame(2);
        Near(new Vector3(5, 0, 0), spinner.transform.position);
        Near(new Vector3(0, 0, -1), spinner.transform.forward);
    }

    [Fact]
    public void RotateAroundOrbitsThePoint()
    {
        var orbiter = new GameObject("Orbiter");
        orbiter.transform.localPosition = new Vector3(3, 0, 2);
        var script = orbiter.AddComponent<RotateAroundScript>();
        script.RotatePoint = new GameObject("Point").transform;
        script.RotatePoint.localPosition = new Vector3(2, 0, 2);
        script.Speed = 45;
        // Two seconds at 45° per second make 90° about y: the offset (1,0,0) from the point
        // becomes (0,0,-1), leaving the orbiter at (2,0,1).
        PlayerLoop.RunFrame(2);
        Near(new Vector3(2, 0, 1), orbiter.transform.position);
    }

    [Fact]
    public void SplineFollowsTargetAndLaysPreviewAlongIt()
    {
        GameObject sphere = GameObject.Prefab("Sphere");
        sphere.tag = "Sphere";
        var mover = new GameObject("Mover").AddComponent<SplineMove>();
        mover.target = new GameObject("Target").transform;
        mover.target.localPosition = new Vector3(10, 0, 0);
        mover.spherePrefab = sphere;
        mover.SpheresCount = 4;
        mover.displayPreview = true;
        // After one frame the curve runs from the mover at the origin to the target, rising 2.5 at
        // its middle.
        PlayerLoop.RunFrame(0.02f);
        Near(Vector3.zero, mover.curve.GetPoint(0));
        Near(new Vector3(5, 2.5f, 0), mover.curve.GetPoint(0.5f));
        Near(new Vector3(10, 0, 0), mover.curve.GetPoint(1));
        GameObject[] spheres = GameObject.FindGameObjectsWithTag("Sphere");
        Assert.Equal(4, spheres.Length);
        // Until ShowPreview is called, the preview spheres are parked at (-9999,-9999,-9999).
        Near(new Vector3(-9999, -9999, -9999), spheres[2].transform.position);

        mover.ShowPreview();
        PlayerLoop.RunFrame(0.02f);
        // Once shown, the third of four spheres lies at the curve's midpoint, and it follows when
        // the target moves and the curve is rebuilt on the next frame.
        Near(mover.curve.GetPoint(0.5f), spheres[2].transform.position);
        mover.target.localPosition = new Vector3(0, 0, 20);
        PlayerLoop.RunFrame(0.02f);
        Near(new Vector3(0, 0, 20), mover.curve.GetPoint(1));
        Near(mover.curve.GetPoint(0.5f), spheres[2].transform.position);
        // HidePreview parks the spheres again at once, without waiting for a frame.
        mover.HidePreview();
        Near(new Vector3(-9999, -9999, -9999), spheres[2].transform.position);

        // loadedLevel is static and is not reset between tests, so it is put back to 0 right after
        // the frame.
        Application.loadedLevel = 5;
        var later = new GameObject("Mover").AddComponent<SplineMove>();
        later.spherePrefab = sphere;
        later.displayPreview = true;
        PlayerLoop.RunFrame(0.02f);
        Application.loadedLevel = 0;
        // In level 5 the new mover, with SpheresCount left unset, makes 40 spheres on top of the 4
        // still in the scene.
        Assert.Equal(44, GameObject.FindGameObjectsWithTag("Sphere").Length);
    }

    [Fact]
    public void WaterScrollsItsTextureEveryFixedUpdate()
    {
        var water = new GameObject("Water");
        var script = water.AddComponent<WaterSimpleScript>();
        water.AddComponent<MeshRenderer>().material = new Material();
        script.offestValue = new Vector2(0.1f, 0.5f);
        for (int frame = 0; frame < 4; frame++)
        {
            PlayerLoop.RunFrame(0.02f);
        }
        // Four 0.02 s frames each add the whole offestValue, giving 4 × (0.1, 0.5) = (0.4, 2), not
        // scaled by the frame time.
        Assert.Equal(0.4f, water.renderer.material.mainTextureOffset.x, 4);
        Assert.Equal(2, water.renderer.material.mainTextureOffset.y, 4);
    }
}
