/*
 * Tracks in vhod whether something is in its trigger. When a Strela ball is inside while
 * mayRehit's hit window is open, it knocks the ball back. It tilts the ball by random angles,
 * applies an impulse along the ball's right axis, turns on gravity and plays audiohit if sound is
 * on and nothing is playing.
 */
using UnityEngine;

public class zonalogic : MonoBehaviour
{
    public bool vhod;
    public ballhit mayRehit;
    private float newx ;
    private float newy ;
    private float randForce;
    private bool enter;
    public AudioClip audiohit ;
        
    // Use this for initialization
    void Start () {
	}

    void FixedUpdate()
    {
        // Redrawn every physics step: up to 5 degrees either way on x and y, and an impulse from
        // 50 to 90.
        newx = Random.Range(-5f, 5f);
        newy = Random.Range(-5f, 5f);

        randForce = Random.Range(50f, 90f);
    }
    void OnTriggerEnter(Collider col)
    {

        if (col.transform.tag == "Strela")
        {
            vhod = true;
            // Handles a ball arriving while the hit window is already open.
            if (mayRehit.hit)
            {
                Quaternion newStrAngle = Quaternion.Euler(col.transform.eulerAngles.x + newx,col.transform.eulerAngles.y + newy, col.transform.eulerAngles.z);
                col.transform.rotation = newStrAngle;


                Debug.Log("POPALI!!!");
                // Applied after the rotation, so the random tilt changes the impulse direction.
                col.rigidbody.AddForce(col.transform.right * 1 * randForce, ForceMode.Impulse);
                col.rigidbody.useGravity = true;
                if (UserSettings.SoundEnabled && audio.isPlaying == false)
                {
                    audio.PlayOneShot(audiohit);
                }
            }

        }
    }

    void OnTriggerStay(Collider col)
    {
        // Set for any collider staying, whatever its tag.
        vhod = true;
        // A ball still inside when the hit window opens is hit back once; one already hit back
        // has gravity on.
        if (col.transform.tag == "Strela" && mayRehit.hit && !col.rigidbody.useGravity)
        {
            Quaternion newStrAngle = Quaternion.Euler(col.transform.eulerAngles.x + newx, col.transform.eulerAngles.y + newy, col.transform.eulerAngles.z);
            col.transform.rotation = newStrAngle;
            Debug.Log("POPALI!!!");
            col.rigidbody.AddForce(col.transform.right * 1 * randForce, ForceMode.Impulse);
            col.rigidbody.useGravity = true;
            if (UserSettings.SoundEnabled && audio.isPlaying == false)
            {
                audio.PlayOneShot(audiohit);
            }
        }

    }

    void OnTriggerExit(Collider col)
    {
        if (col.transform.tag == "Strela")
        {
            // Only a Strela leaving clears vhod, even if another one is still inside.
            vhod = false;
        }
    }
}
