/*
 * Keeps the game's outcome in a static instance that Awake sets. OnWon and OnLost change the state
 * only while it is Playing, so the first result stays and later calls do nothing.
 */
using UnityEngine;

public class NGameMenu : MonoBehaviour
{
    public enum NGameMenuState
    {
        Playing,
        Win,
        Lost
    }

    public static NGameMenu Instance;
    public NGameMenuState State;

    void Awake()
    {
        Instance = this;
    }

    public void OnWon()
    {
        if (State == NGameMenuState.Playing)
        {
            State = NGameMenuState.Win;
        }
    }

    public void OnLost()
    {
        if (State == NGameMenuState.Playing)
        {
            State = NGameMenuState.Lost;
        }
    }
}
