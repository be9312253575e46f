[System.Serializable]
public class camera_cast : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Seconds the gaze ray has stayed on an object named "Paon". It resets when the ray hits
    /// anything else.
    /// </summary>
    private float gaze_time;
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (UnityEngine.Time.timeScale == 1)
        {
            UnityEngine.RaycastHit hit;
            UnityEngine.Debug.DrawRay(transform.position, gameObject.transform.TransformDirection(UnityEngine.Vector3.forward) * 100, UnityEngine.Color.green);
            UnityEngine.Physics.Raycast(transform.position, gameObject.transform.TransformDirection(UnityEngine.Vector3.forward), out hit, 100f);
            // A miss leaves gaze_time unchanged, so looking into empty space does not reset the gaze
            // timer.
            if (hit.transform != null)
            {
                if (hit.collider.gameObject.name.Equals("Paon"))
                {
                    gaze_time += UnityEngine.Time.deltaTime;
                    // Past half a second gaze_time is not cleared, so start_stop is sent again every
                    // frame the gaze holds.
                    if (gaze_time > 0.5f)
                    {
                        gameObject.transform.parent.gameObject.transform.parent.gameObject.SendMessage("start_stop");
                    }
                }
                else
                {
                    gaze_time = 0f;
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
