/// <summary>
/// On every fixed step, copies head_'s local rotation onto this object so that it turns with that
/// transform.
/// </summary>
[System.Serializable]
public class cam_chawal : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform head_;
    public virtual void Start()
    {
    }

    public virtual void FixedUpdate()
    {
        transform.localRotation = head_.localRotation;
    }

    public virtual void Main()
    {
    }
}
