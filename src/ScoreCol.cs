/*
 * Counts Strela-tagged colliders entering its trigger and shows the count each frame. At 10 it
 * reports a win and plays "win" if sound is on.
 */
using UnityEngine;

public class ScoreCol : MonoBehaviour
{
    public int score;
    public UILabel scoreLab;
    public bool Win;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        scoreLab.text = score.ToString();
        // Win latches, so this runs only once.
        if (score >= 10 && Win == false)
        {
            Win = true;
            NGameMenu.Instance.OnWon();
            if (UserSettings.SoundEnabled)
            {
                SoundPlayer.Instance.Play("win");
            }
        }
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.transform.tag == "Strela")
        {
            score++;
        }
    }
}
