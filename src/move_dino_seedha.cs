/// <summary>
/// While the time scale is exactly 1, moves this object 0.05 units toward negative world z each
/// frame, so its speed depends on the frame rate.
/// </summary>
[System.Serializable]
public class move_dino_seedha : UnityEngine.MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (UnityEngine.Time.timeScale == 1)
        {
            float newZ = transform.position.z - 0.05f;
            UnityEngine.Vector3 position = transform.position;
            position.z = newZ;
            transform.position = position;
        }
    }

    public virtual void Main()
    {
    }
}
