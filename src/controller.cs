/// <summary>
/// Spawns kabootar 2 s after Start and then every 40 s, and spawns kabootar2 after 20 s and then
/// every 45 s. Each spawn destroys the previous copy from the same prefab.
/// </summary>
[System.Serializable]
public class controller : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject kabootar;
    private UnityEngine.GameObject private_kabootar;
    public UnityEngine.GameObject kabootar2;
    private UnityEngine.GameObject private_kabootar2;
    public virtual void Start()
    {
        InvokeRepeating("cll", 2f, 40f);
        InvokeRepeating("wll", 20f, 45f);
    }

    public virtual void cll()
    {
        // A copy destroyed elsewhere compares equal to null in Unity, so the check skips
        // destroying it a second time.
        if (private_kabootar != null)
        {
            UnityEngine.Object.Destroy(private_kabootar);
        }
        private_kabootar = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(kabootar);
    }

    public virtual void wll()
    {
        if (private_kabootar2 != null)
        {
            UnityEngine.Object.Destroy(private_kabootar2);
        }
        private_kabootar2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(kabootar2);
    }

    public virtual void Main()
    {
    }
}
