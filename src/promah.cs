/*
 * Counts Strela-tagged trigger entries as misses and shows the count on missLabel each frame. It
 * plays audiopromah when sound is on and nothing is playing, and reports a loss from 10 misses on.
 */
using UnityEngine;

public class promah : MonoBehaviour
{
 public AudioClip audiopromah;
 public UILabel missLabel;
 public int miss;

// Use this for initialization
void Start () {

}
	
// Update is called once per frame
void Update () {
    missLabel.text = miss.ToString();
}
void OnTriggerEnter(Collider col){

if (col.transform.tag == "Strela")
{
    miss++;
    Debug.Log("POPALI!!!");
    if (SoundPlayer.Enabled && audio.isPlaying == false)
    {
        audio.PlayOneShot(audiopromah);
    }
}
    if (miss >= 10)
    {
        NGameMenu.Instance.OnLost();
    }
}
}
