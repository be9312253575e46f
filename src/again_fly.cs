/// <summary>
/// dummy returns an enumerator that, when run as a coroutine, yields a single one-second wait and
/// then finishes. The nested generator classes build that enumerator. anim is not used in the code
/// shown.
/// </summary>
[System.Serializable]
public class again_fly : UnityEngine.MonoBehaviour
{
    private UnityEngine.Animator anim;
    public virtual System.Collections.IEnumerator dummy() => new DummyGenerator(this).GetEnumerator();
    public virtual void Main()
    {
    }
    [System.Serializable]
    internal sealed class DummyGenerator : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds>
    {
        internal again_fly owner;
        public DummyGenerator(again_fly self_) => owner = self_;
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() => new DummyEnumerator(owner);
        [System.Serializable]
        internal sealed class DummyEnumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator
        {
            internal again_fly owner;
            public DummyEnumerator(again_fly self_) => owner = self_;
            /// <summary>
            /// On the first call _state is 0, so this yields the wait and passes state 1 to Yield;
            /// any later call returns false, which ends the sequence.
            /// </summary>
            public override bool MoveNext() => _state == 0 && Yield(1, new UnityEngine.WaitForSeconds(1f));
        }
    }
}
