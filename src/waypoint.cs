/// <summary>
/// Steers this object through the children of waypoint_parent in child order. Awake caches their
/// transforms. On each frame at normal time scale, it turns toward the current point with Slerp,
/// moves forward, and advances to the next point within 10 horizontal units. After the last point,
/// it restarts at the first if loop is set, or stops for good.
/// </summary>
[System.Serializable]
public class waypoint : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject waypoint_parent;
    public float speed;
    private float distance;
    private int point;
    private int i;
    public bool loop;
    private bool finished;
    private UnityEngine.Transform[] waypoint_transform;
    public virtual void Awake()
    {
        point = 0;
        // The children are read only once, here, in their hierarchy order.
        waypoint_transform = new UnityEngine.Transform[waypoint_parent.transform.GetChildCount()];
        i = 0;
        for (; i < waypoint_parent.transform.GetChildCount(); i++)
        {
            waypoint_transform[i] = waypoint_parent.transform.GetChild(i).transform;
        }
    }

    public virtual void Update()
    {
        if (UnityEngine.Time.timeScale == 1)
        {
            if (!finished)
            {
                // Height is ignored, so a point above or below still counts as reached within 10
                // units on the horizontal plane.
                distance = UnityEngine.Vector2.Distance(new UnityEngine.Vector2(transform.position.x, transform.position.z), new UnityEngine.Vector2(waypoint_transform[point].position.x, waypoint_transform[point].position.z));
                // speed also sets the turn rate. Example: with speed 5 at 60 fps, each frame
                // closes about 8% of the remaining angle.
                transform.rotation = UnityEngine.Quaternion.Slerp(transform.rotation, UnityEngine.Quaternion.LookRotation(waypoint_transform[point].position - transform.position), speed * UnityEngine.Time.deltaTime);
                // The object moves along its current forward rather than straight at the point, so
                // its path curves while the rotation catches up.
                transform.position = transform.position + transform.forward * speed * UnityEngine.Time.deltaTime;
                if (distance < 10f)
                {
                    if (point == waypoint_parent.transform.GetChildCount() - 1)
                    {
                        if (!loop)
                        {
                            // finished is never cleared, so the object stays where it ends.
                            finished = true;
                        }
                        else
                        {
                            point = 0;
                        }
                    }
                    else
                    {
                        point++;
                    }
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
