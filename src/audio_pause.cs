/// <summary>
/// Mutes this object's audio whenever the time scale is anything other than exactly 1, such as 0
/// during a pause.
/// </summary>
[System.Serializable]
public class audio_pause : UnityEngine.MonoBehaviour
{
    public virtual void Update()
    {
        if (UnityEngine.Time.timeScale == 1)
        {
            audio.mute = false;
        }
        else
        {
            audio.mute = true;
        }
    }

    public virtual void Main()
    {
    }
}
