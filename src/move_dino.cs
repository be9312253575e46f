/// <summary>
/// Moves this object along its horizontal facing at speed units per second while the time scale is
/// 1. Every 60 s after Start, it snaps z back to 1525.
/// </summary>
[System.Serializable]
public class move_dino : UnityEngine.MonoBehaviour
{
    public float speed;
    public virtual void Start()
    {
        InvokeRepeating("reset", 60f, 60f);
    }

    public virtual void reset()
    {
        int resetZ = 1525;
        UnityEngine.Vector3 position = transform.position;
        position.z = resetZ;
        transform.position = position;
    }

    public virtual void Update()
    {
        if (UnityEngine.Time.timeScale == 1)
        {
            // The forward y is dropped and the vector is not renormalised, so a tilted object
            // moves more slowly on the horizontal plane.
            transform.position = transform.position + new UnityEngine.Vector3(transform.TransformDirection(UnityEngine.Vector3.forward).x, 0f, transform.TransformDirection(UnityEngine.Vector3.forward).z) * UnityEngine.Time.deltaTime * speed;
        }
    }

    public virtual void Main()
    {
    }
}
