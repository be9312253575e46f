/// <summary>
/// Mutes this object's audio while the menu's static loding flag is true, and unmutes it otherwise.
/// </summary>
[System.Serializable]
public class loading_mute : UnityEngine.MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (menu.loding)
        {
            audio.mute = true;
        }
        else
        {
            audio.mute = false;
        }
    }

    public virtual void Main()
    {
    }
}
