/// <summary>
/// On every frame, places this object 1.5 units in front of cameras and 2.2 units below banda's
/// height. It then turns the object 180 degrees from the camera's yaw so that it faces back toward
/// the camera.
/// </summary>
[System.Serializable]
public class height_factor : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject banda;
    public UnityEngine.GameObject cameras;
    private UnityEngine.Vector3 fwd_cameras;
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // TransformPoint applies the camera's rotation and scale, so the offset follows the
        // direction the camera is looking.
        fwd_cameras = cameras.transform.TransformPoint(UnityEngine.Vector3.forward * 1.5f);
        transform.position = new UnityEngine.Vector3(fwd_cameras.x, banda.transform.position.y - 2.2f, fwd_cameras.z);
        float yaw = cameras.transform.eulerAngles.y + 180f;
        UnityEngine.Vector3 angles = transform.eulerAngles;
        angles.y = yaw;
        transform.eulerAngles = angles;
    }

    public virtual void Main()
    {
    }
}
