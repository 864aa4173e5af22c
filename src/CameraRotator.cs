/*
 * Plays a one-shot tilt about the local Z axis after Rotate is called, which also vibrates the
 * handheld. Update steps through modes 1 to 4: it tilts negative past -Angle, then positive past
 * +Angle, then back to zero, and finally disables itself.
 */
using UnityEngine;

public class CameraRotator : MonoBehaviour
{
    private bool enable;
    private int mode;
    public float Speed = 0.5f;
    /// <summary>
    /// Both are in degrees, since Rotate takes degrees. With Speed 0.5 and Angle 2 the swings take
    /// about 4 s, 8 s and 4 s.
    /// </summary>
    public float Angle = 2.0f;
    public float Treshold = 1.0f;
    void Start()
    {
    }

    void Update()
    {
        if (!enable)
        {
            return;
        }
        var vec = Vector3.forward;

        switch (mode)
        {
            case 1:
                // It rotates about the local Z axis, so it tests euler z.
                transform.Rotate(vec, -Speed*Time.deltaTime);
                // Tilting negative wraps euler z from 0 to just under 360, so with Angle 2 this
                // fires once z drops below 358.
                if (transform.rotation.eulerAngles.z < 360.0f - Angle)
                {
                    mode = 2;
                }
                break;
            case 2:
                transform.Rotate(vec, Speed * Time.deltaTime);
                // The z < 180 test ignores the wrapped range, so only a positive tilt past Angle
                // counts.
                if (transform.rotation.eulerAngles.z < 180.0f)
                {
                    if (transform.rotation.eulerAngles.z > Angle)
                    {
                        mode = 3;
                    }
                }
                break;
            case 3:
                // Rotates back until z leaves (0, 180), meaning it reaches 0 or wraps just below
                // 360, and then finishes.
                if (transform.rotation.eulerAngles.z > 0.0f && transform.rotation.eulerAngles.z < 180.0f)
                {
                    transform.Rotate(vec, -Speed*Time.deltaTime);
                }
                else
                {
                    mode = 4;
                }
                break;
            case 4:
                enable = false;
                break;
        }
       
    }

    public void Rotate()
    {
        enable = true;
        mode = 1;
        Handheld.Vibrate();
    }
}
