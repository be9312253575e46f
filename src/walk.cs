/// <summary>
/// Moves the player along the horizontal facing of its first child unless stopped. start_stop,
/// received as a message, toggles stopped, swaps mat's texture between green and red, and ignores
/// further calls for 2 s. Escape toggles a pause: it shows an interstitial ad and sets the time
/// scale to 0, which also halts components that check for a scale of 1. OnGUI then draws the pause
/// panel with menu and resume buttons on a 1280x800 layout.
/// </summary>
[System.Serializable]
public class walk : UnityEngine.MonoBehaviour
{
    public UnityEngine.Texture green;
    public UnityEngine.Texture red;
    public UnityEngine.Material mat;
    public float speed;
    /// <summary>
    /// It starts false, so the player walks from the first frame.
    /// </summary>
    private bool stopped;
    /// <summary>
    /// True during the 2-second window after start_stop acts; the delayed call to can_call_false
    /// ends the window.
    /// </summary>
    private bool can_call;
    private bool isgp;
    private float native_width;
    private float native_height;
    public UnityEngine.Texture gp_tex;
    public UnityEngine.GUIStyle resume;
    public UnityEngine.GUIStyle menu_btn;
    public walk()
    {
        native_width = 1280f;
        native_height = 800f;
    }

    public virtual void Awake()
    {
        UnityEngine.Time.timeScale = 1f;
        // -1 is the never-sleep setting, so the screen stays on while playing.
        UnityEngine.Screen.sleepTimeout = -1;
    }

    public virtual void start_stop()
    {
        // Example: messages at 0 s, 0.5 s and 2.1 s toggle at 0 s and at 2.1 s, and the one at 0.5
        // s is dropped. A sender that repeats the message every frame therefore toggles at most
        // once every 2 s.
        if (!can_call)
        {
            can_call = true;
            if (stopped)
            {
                mat.mainTexture = green;
                stopped = false;
            }
            else
            {
                mat.mainTexture = red;
                stopped = true;
            }
            Invoke("can_call_false", 2f);
        }
    }

    public virtual void can_call_false() => can_call = false;
    public virtual void Update()
    {
        if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.Escape))
        {
            if (isgp)
            {
                // Resuming from Escape matches the resume button: the scale returns to 1, and isgp
                // is cleared so that the panel disappears.
                UnityEngine.Time.timeScale = 1f;
                isgp = false;
            }
            else
            {
                HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
                HZInterstitialAd.show(string.Empty);
                UnityEngine.Time.timeScale = 0f;
                isgp = true;
            }
        }
        if (UnityEngine.Time.timeScale == 1)
        {
            if (!stopped)
            {
                // Takes child 0's forward with y dropped, so the body moves the way that child
                // faces. The object must have at least one child.
                transform.position = transform.position + new UnityEngine.Vector3(transform.GetChild(0).gameObject.transform.TransformDirection(UnityEngine.Vector3.forward).x, 0f, transform.GetChild(0).gameObject.transform.TransformDirection(UnityEngine.Vector3.forward).z) * speed * UnityEngine.Time.deltaTime;
            }
        }
    }

    public virtual void OnGUI()
    {
        float scaleX = UnityEngine.Screen.width / native_width;
        float scaleY = UnityEngine.Screen.height / native_height;
        UnityEngine.GUI.matrix = UnityEngine.Matrix4x4.TRS(new UnityEngine.Vector3(0f, 0f, 0f), UnityEngine.Quaternion.identity, new UnityEngine.Vector3(scaleX, scaleY, 1f));
        if (isgp)
        {
            // The panel is centred at 640,400 in layout units; the GUI matrix above scales it to
            // the screen.
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(640 - gp_tex.width / 2, 400 - gp_tex.height / 2, gp_tex.width, gp_tex.height), gp_tex);
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(506f, 420f, 104f, 90f), string.Empty, menu_btn))
            {
                // The menu scene loads while the time scale is still 0, and menu.Start sets it
                // back to 1.
                UnityEngine.Application.LoadLevel("menu");
            }
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(670f, 420f, 104f, 90f), string.Empty, resume))
            {
                UnityEngine.Time.timeScale = 1f;
                isgp = false;
            }
        }
    }

    public virtual void Main()
    {
    }
}
