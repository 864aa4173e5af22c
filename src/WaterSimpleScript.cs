/*
 * Scrolls the main texture by offestValue every physics step, so the speed follows the fixed
 * timestep, not the frame rate.
 */
using UnityEngine;

public class WaterSimpleScript : MonoBehaviour
{
    private Renderer rend;

    public Vector2 offestValue;
	// Use this for initialization
	void Start () {
	    rend = GetComponent<Renderer>();
	}

    void FixedUpdate()
    {
        rend.material.mainTextureOffset = rend.material.mainTextureOffset + offestValue;
    }
}
