/// <summary>
/// Turns the timing of button presses into an animation state. Each press stores the gap since the
/// previous press in delta. FixedUpdate then maps that gap to run below 0.35 s, to walk below 0.8
/// s, and to idle otherwise. Update only latches joystick presses into tap5 and tap0, and
/// FixedUpdate consumes them; in the editor, a button drawn in OnGUI does the same timing work.
/// Each fixed step also copies ref_obj's yaw onto this object, and spl covers the screen until sp
/// runs, 1.5 s after Start.
/// </summary>
[System.Serializable]
public class aakhri_chawal : UnityEngine.MonoBehaviour
{
    public UnityEngine.Animator anim;
    public UnityEngine.GameObject ref_obj;
    private bool splash;
    private bool tapping;
    /// <summary>
    /// elapsed is the total time, pre is the time of the last press, and delta is the gap between
    /// the last two presses.
    /// </summary>
    private float elapsed;
    private float delta;
    private float pre;
    private float since_tap;
    // Button presses seen in Update, kept until the next FixedUpdate step counts them.
    private bool tap5;
    private bool tap0;
    public UnityEngine.Texture spl;
    public UnityEngine.GUIStyle ls;
    public aakhri_chawal()
    {
        // delta starts at 1, at or above 0.8, so the animator shows idle before any press.
        delta = 1f;
    }

    public virtual void Start()
    {
        Invoke("sp", 1.5f);
    }

    public virtual void sp()
    {
        splash = true;
    }

    public virtual void Update()
    {
        tap5 = tap5 || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.JoystickButton5);
        tap0 = tap0 || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.JoystickButton0);
    }

    public virtual void FixedUpdate()
    {
        // In FixedUpdate deltaTime is the fixed step, so elapsed counts physics time.
        elapsed += UnityEngine.Time.deltaTime;
        // Only the y angle comes from ref_obj; this object's own x and z angles are kept.
        float yaw = ref_obj.transform.eulerAngles.y;
        UnityEngine.Vector3 angles = transform.eulerAngles;
        angles.y = yaw;
        transform.eulerAngles = angles;
        if (tapping)
        {
            // After 0.8 s with no press, delta goes back to 1 so the idle branch below wins;
            // otherwise the last short gap would hold run or walk indefinitely.
            if (since_tap > 0.8f)
            {
                tapping = false;
                delta = 1f;
                anim.SetBool("idle", true);
                anim.SetBool("walk", false);
                anim.SetBool("run", false);
            }
            else
            {
                since_tap += UnityEngine.Time.deltaTime;
            }
        }
        // Presses from the device count only outside the editor; in the editor, the OnGUI button
        // stands in for them.
        if (!UnityEngine.Application.isEditor)
        {
            if (tap5)
            {
                tap5 = false;
                tapping = true;
                since_tap = 0f;
                // Example: presses at elapsed 2.0 and 2.3 give a delta of 0.3, which selects run.
                // The first press measures from pre = 0, so its gap is the whole elapsed time.
                delta = elapsed - pre;
                pre = elapsed;
            }
            // If both buttons were latched in the same step, this second press sees pre just set,
            // so delta becomes 0 and run is chosen.
            if (tap0)
            {
                tap0 = false;
                tapping = true;
                since_tap = 0f;
                delta = elapsed - pre;
                pre = elapsed;
            }
        }
        if (delta < 0.35f)
        {
            anim.SetBool("run", true);
            anim.SetBool("walk", false);
            anim.SetBool("idle", false);
        }
        else if (delta < 0.8f)
        {
            anim.SetBool("walk", true);
            anim.SetBool("run", false);
            anim.SetBool("idle", false);
        }
        else
        {
            anim.SetBool("idle", true);
            anim.SetBool("walk", false);
            anim.SetBool("run", false);
        }
    }

    public virtual void OnGUI()
    {
        if (UnityEngine.Application.isEditor)
        {
            // The button is 150 by 150 pixels, placed in the bottom-right corner.
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width - 150, UnityEngine.Screen.height - 150, 150f, 150f), "BTN"))
            {
                tapping = true;
                since_tap = 0f;
                delta = elapsed - pre;
                pre = elapsed;
            }
        }
        if (!splash)
        {
            // Two copies of spl, each half the screen wide, fill the left and right halves.
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width / 2, UnityEngine.Screen.height), spl);
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width / 2, 0f, UnityEngine.Screen.width / 2, UnityEngine.Screen.height), spl);
        }
    }

    public virtual void Main()
    {
    }
}
