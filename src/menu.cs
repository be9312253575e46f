/// <summary>
/// Runs the main menu with Unity's immediate-mode GUI, laid out on a 1280x800 canvas that is scaled
/// to the screen. There are three states: the bar with play and store buttons, a quit dialog
/// toggled by Escape, and a loading screen entered through the static loding flag, which other
/// components read. While loading, Update counts waqt, and OnGUI loads the game scene on a tap or
/// after 10 seconds.
/// </summary>
[System.Serializable]
public class menu : UnityEngine.MonoBehaviour
{
    private float native_width;
    private float native_height;
    private float waqt;
    [System.NonSerialized]
    public static bool loding;
    private bool isquit;
    public UnityEngine.Texture patti;
    public UnityEngine.Texture quit_bg;
    public UnityEngine.GUIStyle loading_;
    public UnityEngine.GUIStyle play_btn;
    public UnityEngine.GUIStyle mgames;
    public UnityEngine.GUIStyle yes;
    public UnityEngine.GUIStyle no;
    public menu()
    {
        native_width = 1280f;
        native_height = 800f;
    }

    public virtual void Start()
    {
        loding = false;
        // A pause elsewhere sets the time scale to 0 before that component loads this scene, so
        // the scale is restored here.
        UnityEngine.Time.timeScale = 1f;
    }

    public virtual void Update()
    {
        // Escape is ignored once loading has begun, so the quit dialog cannot open over the
        // loading screen.
        if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.Escape) && !loding)
        {
            if (isquit)
            {
                isquit = false;
            }
            else
            {
                isquit = true;
            }
        }
        // The loading time counts here, once a frame; OnGUI runs more than once a frame.
        if (loding)
        {
            waqt += UnityEngine.Time.deltaTime;
        }
    }

    public virtual void OnGUI()
    {
        // Example: on a 1920x1200 screen both scales are 1.5, so every rect below is written in
        // 1280x800 units.
        float scaleX = UnityEngine.Screen.width / native_width;
        float scaleY = UnityEngine.Screen.height / native_height;
        UnityEngine.GUI.matrix = UnityEngine.Matrix4x4.TRS(new UnityEngine.Vector3(0f, 0f, 0f), UnityEngine.Quaternion.identity, new UnityEngine.Vector3(scaleX, scaleY, 1f));
        if (loding)
        {
            // The empty full-screen button makes the loading screen itself the tap target, so a
            // tap skips the 10-second wait.
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(0f, 0f, native_width, native_height), string.Empty, loading_))
            {
                UnityEngine.Application.LoadLevel("new_scene_with_mountIn rocks");
            }
            if (waqt > 10f)
            {
                UnityEngine.Application.LoadLevel("new_scene_with_mountIn rocks");
            }
        }
        else if (isquit)
        {
            // The dialog is centred on 640,400, the middle of the 1280x800 layout.
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(640 - quit_bg.width / 2, 400 - quit_bg.height / 2, quit_bg.width, quit_bg.height), quit_bg);
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(483f, 400f, 107f, 103f), string.Empty, yes))
            {
                UnityEngine.Application.Quit();
            }
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(690f, 400f, 107f, 103f), string.Empty, no))
            {
                isquit = false;
            }
        }
        else
        {
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 691f, native_width, 109f), patti);
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(268f, 695f, 352f, 102f), string.Empty, play_btn))
            {
                // From the next OnGUI call on, the loading branch runs, and Update starts counting
                // waqt.
                loding = true;
                gameObject.SendMessage("HideBanner");
            }
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(660f, 695f, 352f, 102f), string.Empty, mgames))
            {
                // Opens an external store page and leaves the menu state unchanged.
                UnityEngine.Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
            }
        }
    }

    public virtual void Main()
    {
    }
}
