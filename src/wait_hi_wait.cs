/// <summary>
/// Start returns an enumerator, so Unity runs it as a coroutine. It waits one second and then ends
/// without doing anything else.
/// </summary>
[System.Serializable]
public class wait_hi_wait : UnityEngine.MonoBehaviour
{
    public virtual System.Collections.IEnumerator Start() => new StartGenerator(this).GetEnumerator();
    public virtual void Main()
    {
    }
    [System.Serializable]
    internal sealed class StartGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal wait_hi_wait owner;
        public StartGenerator(wait_hi_wait self_) => owner = self_;
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() => new StartEnumerator(owner);
        [System.Serializable]
        internal sealed class StartEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal wait_hi_wait owner;
            public StartEnumerator(wait_hi_wait self_) => owner = self_;
            /// <summary>
            /// The first call, with _state at 0, yields the one-second wait; later calls find
            /// _state changed and return false.
            /// </summary>
            public override bool MoveNext() => _state == 0 && Yield(1, new UnityEngine.WaitForSeconds(1f));
        }
    }
}
