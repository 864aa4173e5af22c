/*
 * Builds a quadratic Bézier arc from a start point to a target and can preview it as a row of
 * spheres. SplineMove takes the ends from Transforms or stored vectors and rebuilds its Bezier3
 * through changeBezier when the target moves. While the preview is enabled, it lays the spheres
 * along the curve. ShowPreview and HidePreview toggle the preview, and spheres parked at -9999 on
 * each axis count as hidden.
 */
using UnityEngine;

public class SplineMove:MonoBehaviour
{
    public Transform start;
    public Vector3 startPos;
    public Transform target;
    public Vector3 targetPos;
    public int SpheresCount;
    private Vector3 targetLastPosition;
    private Vector3 center;
    public Bezier3 curve;
    private float timer = 0;
    private bool isPreviewEnabled;
    private bool isPreviewLaid;
    public GameObject spherePrefab;
    public bool displayPreview;
    GameObject[] spheres;
    void Start()
    {
        // From level index 5 on the preview uses 40 spheres, overriding the inspector value.
        if (Application.loadedLevel >= 5)
        {
            SpheresCount = 40;
        }
        // A zero startPos with no start Transform is treated as unset and replaced by this
        // object's position.
        if (start != null)
        {
            startPos = start.position;
        }
        else if (startPos == Vector3.zero)
        {
            startPos = transform.position;
        }
        if (target != null)
        {
            targetPos = target.position;
        }
        // Built before the first Update, so curve is ready even if the target never moves.
        changeBezier();

        if (displayPreview)
        {
            // The spheres are created here but stay parked until ShowPreview enables the preview.
            spheres = new GameObject[SpheresCount];
            for (int i = 0; i < SpheresCount; i++)
            {
                spheres[i] = (GameObject)Instantiate(spherePrefab, new Vector3(-9999, -9999, -9999), Quaternion.identity);
            }
        }
        else
        {
            isPreviewEnabled = false;
        }
        if (target != null)
        {
            targetLastPosition = target.position;
        }
        else
        {
            targetLastPosition = targetPos;
        }
    }

    void Update()
    {
        if (target != null)
        {
            targetPos = target.position;
        }
        // startPos follows start every frame, but the curve picks up a new start only when a
        // target move triggers a rebuild.
        if (start != null && start.position != startPos)
        {
            startPos = start.position;
        }
        // targetLastPosition is updated only while the preview is on. With it off, once the target
        // has moved, the curve is rebuilt every frame.
        if (targetPos != targetLastPosition)
        {
            changeBezier();
        }
        if (isPreviewEnabled)
        {
            // The spheres are laid when the preview is shown and again whenever the target moves.
            if (targetPos != targetLastPosition || !isPreviewLaid)
            {
                isPreviewLaid = true;
                for (var i = 0; i < spheres.Length; i++)
                {
                    // With 40 spheres the step is 0.1/4 = 0.025, so t runs 0..0.975.
                    spheres[i].transform.position = curve.GetPoint(i * 0.1f / (spheres.Length / 10f));
                }        
            }
            // Recorded after laying the spheres, so the next frame compares against the position
            // just used.
            if (target)
            {
                targetLastPosition = target.position;
            }
            else
            {
                targetLastPosition = targetPos;
            }
        }
    }

    void changeBezier()
    {
        // The control point sits above the midpoint by half the distance, both measured from this
        // object rather than startPos. From (0,0,0) to (10,0,0) the control point is (5,5,0) and
        // the arc peaks at y = 2.5.
        Vector3 size = targetPos - transform.position;
        Vector3 midpoint = Vector3.MoveTowards(transform.position, targetPos, size.magnitude / 2);
        center = midpoint + Vector3.up * size.magnitude / 2;
        curve = new Bezier3(startPos, center, targetPos);
    }


    public void ShowPreview()
    {
        // Spheres are created lazily, so the preview also works with displayPreview off.
        if (spheres == null)
        {
            spheres = new GameObject[SpheresCount];
            for (int i = 0; i < SpheresCount; i++)
            {
                spheres[i] = (GameObject)Instantiate(spherePrefab, new Vector3(-9999, -9999, -9999), Quaternion.identity);
            }
        }
        // The next Update lays the spheres, because isPreviewLaid is still false.
        isPreviewEnabled = true;
    }

    public void HidePreview()
    {
        isPreviewEnabled = false;
        isPreviewLaid = false;
        // The spheres array must exist by now, from Start with displayPreview set or from an
        // earlier ShowPreview.
        for (int i = 0; i < spheres.Length; i++)
        {
            spheres[i].transform.position = new Vector3(-9999, -9999, -9999);
        }   
    }
}

/// <summary>
/// Quadratic Bézier curve with end points a and c and control point b.
/// </summary>
public class Bezier3
{
    public Vector3 a;
    public Vector3 b;
    public Vector3 c;
    public Bezier3(Vector3 a, Vector3 b, Vector3 c)
    {
        this.a = a;
        this.b = b;
        this.c = c;
    }
    /// <summary>
    /// Weights are (1-t)², 2t(1-t) and t², which sum to 1. For t = 0.5 the point is 0.25a + 0.5b +
    /// 0.25c; t = 0 gives a and t = 1 gives c.
    /// </summary>
    public virtual Vector3 GetPoint(float t)
    {
        float n = 1 - t;
        float nn = n * n;
        float tn = 2 * t * n;
        float tt = t * t;
        return new Vector3(a.x * nn + b.x * tn + c.x * tt, a.y * nn + b.y * tn + c.y * tt, a.z * nn + b.z * tn + c.z * tt);
    }

    
}
