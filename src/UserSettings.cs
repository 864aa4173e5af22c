/// <summary>
/// Holds one global sound switch, which is on unless code changes it.
/// </summary>
public class UserSettings
{
    public static bool SoundEnabled = true;
}
