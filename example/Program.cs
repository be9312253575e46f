// The start: an example host program that does Unity's part. It builds the two scenes in code, as the
// scene files would, and drives frames of 0.02 s from commands typed one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// The key names listed here are the three members of KeyCode.
    /// </summary>
    const string Usage = "usage: wait S | key Escape|JoystickButton0|JoystickButton5 | click X Y | look PITCH YAW | show";

    public static void Main(string[] args)
    {
        // The flag is on when "--editor" appears anywhere among the arguments, and it is set
        // before any scene is built.
        Application.isEditor = args.Contains("--editor");
        Register();
        Engine.Load("menu");
        string line;
        // Reading stops at end of input or once a frame has called Application.Quit. Each line is
        // split on spaces with empty pieces dropped, so extra spaces between words do no harm.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            if (!Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries))) Console.WriteLine(Usage);
    }

    public static void Register()
    {
        Engine.builders["menu"] = Menu;
        // Engine.Load looks scenes up by this exact name, spaces included, so a LoadLevel with any
        // other spelling prints "no scene named" and builds nothing.
        Engine.builders["new_scene_with_mountIn rocks"] = Game;
    }

    static bool Run(string[] a)
    {
        // Each word after the command is parsed with the invariant culture, so "0.5" works under
        // any locale, and a word that fails becomes NaN. For "click 10 x", n is [10, NaN] and
        // numbers is false, so no case matches and the usage line is printed.
        var n = a.Skip(1).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : float.NaN).ToArray();
        bool numbers = !n.Any(float.IsNaN);
        // An empty line gives an empty array, and FirstOrDefault then gives null, which also falls
        // through to false.
        switch (a.FirstOrDefault())
        {
            case "wait" when n.Length == 1 && numbers:
                Wait(n[0]);
                return true;
            case "key" when a.Length == 2 && Enum.TryParse<KeyCode>(a[1], out var key):
                // Input is only stored here. Engine.Frame reads it and clears key and tap at the
                // end of the frame, so it acts in the first frame of the next wait and lasts just
                // that frame.
                Engine.key = key;
                return true;
            case "click" when n.Length == 2 && numbers:
                Engine.tap = new System.Numerics.Vector2(n[0], n[1]);
                return true;
            case "look" when n.Length == 2 && numbers:
                Look(n[0], n[1]);
                return true;
            case "show" when a.Length == 1:
                Console.WriteLine(FormattableString.Invariant($"level {Engine.level} timeScale {Time.timeScale}"));
                // Only live objects are listed, so the pigeon prefabs that Pigeon removes from the
                // live list do not appear.
                foreach (var g in Engine.live)
                    Console.WriteLine(FormattableString.Invariant($"  {g.name} {g.transform.position} yaw {g.transform.eulerAngles.y:0}"));
                return true;
        }
        return false;
    }

    // Runs frames of 0.02 s for the given seconds, or until Application.Quit.
    public static void Wait(float seconds)
    {
        // The frame count is rounded: "wait 1" runs 50 frames and "wait 0.03" runs 2. "wait 0.01"
        // gives 0.5, which rounds to even, 0, and so runs no frame, as does a negative time.
        for (int i = (int)MathF.Round(seconds / 0.02f); i > 0 && !Engine.quit; i--) Engine.Frame(0.02f);
    }

    // The head tracker: sets the head's rotation, in degrees, where the scene has a head.
    public static void Look(float pitch, float yaw)
    {
        // Find gives null in the menu scene, which has no head, so look does nothing there.
        var head = Engine.live.Find(g => g.name == "head");
        // The head is a child of the player, so the rotation setter stores this rotation relative
        // to the player's.
        if (head != null) head.transform.eulerAngles = new Vector3(pitch, yaw, 0f);
    }

    static Texture Tex(string name, int width, int height) => new Texture { name = name, width = width, height = height };
    static GUIStyle Style(string name) => new GUIStyle { name = name };

    static GameObject Place(string name, Vector3 at = default, GameObject parent = null)
    {
        var g = new GameObject(name);
        // The parent is set before the position, so the position setter turns the world point into
        // a local one against that parent; in the other order, the stored local value would be
        // taken as relative to the new parent.
        g.transform.parent = parent?.transform;
        g.transform.position = at;
        return g;
    }

    static GameObject Music(string name)
    {
        var g = Place(name);
        g.AddComponent<AudioSource>();
        return g;
    }

    public static void Menu()
    {
        var m = Place("menu").AddComponent<menu>();
        m.patti = Tex("patti", 1280, 109);
        m.quit_bg = Tex("quit_bg", 500, 300);
        m.loading_ = Style("loading_");
        m.play_btn = Style("play_btn");
        m.mgames = Style("mgames");
        m.yes = Style("yes");
        m.no = Style("no");
        // Component.audio finds the AudioSource that Music added to this same object.
        Music("menu music").AddComponent<loading_mute>();
    }

    public static void Game()
    {
        var player = Place("player", new Vector3(0f, 2.2f, 0f));
        // The head and the camera start at the player's position, so their local offsets are zero
        // and turning the head turns the camera with it.
        var head = Place("head", player.transform.position, player);
        var camera = Place("camera", head.transform.position, head);
        camera.AddComponent<camera_cast>();
        var w = player.AddComponent<walk>();
        w.green = Tex("green", 64, 64);
        w.red = Tex("red", 64, 64);
        // The material starts on green; the old texture is null, so this first set already prints
        // a Material line.
        w.mat = new Material { name = "Paon", mainTexture = w.green };
        w.speed = 3f;
        w.gp_tex = Tex("gp_tex", 400, 300);
        w.resume = Style("resume");
        w.menu_btn = Style("menu_btn");
        var paon = Place("Paon");
        var h = paon.AddComponent<height_factor>();
        h.banda = player;
        h.cameras = camera;
        // The marker's collider keeps the default radius of 0.5, against the terrain's 1000, so a
        // gaze ray finds it only when aimed close to it.
        paon.AddComponent<Collider>();
        // The ground: a gaze that leaves the marker lands on it.
        Place("terrain", new Vector3(0f, -1000f, 0f)).AddComponent<Collider>().radius = 1000f;
        var avatar = Place("avatar", new Vector3(0f, 0f, 4f));
        var a = avatar.AddComponent<aakhri_chawal>();
        a.anim = avatar.AddComponent<Animator>();
        a.ref_obj = camera;
        a.spl = Tex("spl", 640, 800);
        a.ls = Style("ls");
        Place("view").AddComponent<cam_chawal>().head_ = head.transform;
        var points = Place("waypoints");
        Place("point0", new Vector3(0f, 20f, 50f), points);
        Place("point1", new Vector3(50f, 20f, 50f), points);
        var c = Place("controller").AddComponent<controller>();
        // Both pigeons share the same waypoints; only the first loops.
        c.kabootar = Pigeon("kabootar", points, true);
        c.kabootar2 = Pigeon("kabootar2", points, false);
        var dino = Place("dino", new Vector3(20f, 0f, 1525f));
        // Yaw 180 turns the dinosaur to face along negative z.
        dino.transform.eulerAngles = new Vector3(0f, 180f, 0f);
        dino.AddComponent<move_dino>().speed = 4f;
        Place("dino_seedha", new Vector3(-20f, 0f, 300f)).AddComponent<move_dino_seedha>();
        Music("game music").AddComponent<audio_pause>();
        Place("wait_hi_wait").AddComponent<wait_hi_wait>();
    }

    // A prefab: kept out of the live scene until Instantiate.
    static GameObject Pigeon(string name, GameObject points, bool loop)
    {
        var p = Place(name, new Vector3(0f, 20f, 0f));
        var w = p.AddComponent<waypoint>();
        w.waypoint_parent = points;
        w.speed = 10f;
        w.loop = loop;
        p.AddComponent<Animator>();
        p.AddComponent<again_fly>();
        // The GameObject constructor adds every object to the live list. Taking the prefab out
        // hides its components from Engine.All, so its scripts get no frames until Instantiate
        // makes a live clone.
        Engine.live.Remove(p);
        return p;
    }
}
