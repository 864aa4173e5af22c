/*
 * Shows a button during play, and pressing it sets nachhit. The next LateUpdate plays animhit on
 * baseballer and, if sound is on, audioVzmah. It also opens a window of roughly 0.2 s with hit
 * set, which zonalogic reads to knock a ball back.
 */
using UnityEngine;

public class ballhit : MonoBehaviour
{
    public Texture2D SweepTexture;
    public GUIStyle emptystyle;
    public bool hit;
    public bool nachhit;
    public GameObject baseballer;
    public AnimationClip animhit;
    public AudioClip audioVzmah;
    private float timer;
    
	void Start ()
	{
	    hit = false;
	    emptystyle = new GUIStyle();
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{

	    if (nachhit)
	    {
	        nachhit = false;
	        if (UserSettings.SoundEnabled)
	        {
	            audio.PlayOneShot(audioVzmah);
	        }
            hit = true;
	        baseballer.animation.wrapMode = WrapMode.Once;
	        baseballer.animation.Play(animhit.name);
	        // hit clears on the first LateUpdate that finds timer at or below 0.
	        timer = 0.2f;
	    }

        if (hit && timer <= 0)
	    {
	        hit = false;
	    }

        if (timer > 0)
	    {
	        timer = timer - Time.deltaTime;
	    }
	}


    void OnGUI()
    {
        if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Playing)
        {
            // On a 1920×1080 screen the 80×80 button sits at (1280, 675).
            if (GUI.Button(new Rect(Screen.width / 1.5f, Screen.height / 1.6f, 80, 80), SweepTexture, emptystyle))
            {
                nachhit = true;
            }
        }
    }
}
