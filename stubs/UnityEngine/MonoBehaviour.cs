// Stand-in for the Unity engine: the base of the game's scripts, with coroutines.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the iterator at once up to its first yield; the frames resume it after Update.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Host.Routine { owner = this, body = routine };
            Host.routines.Add(r);
            Host.Step(r);
        }

        public void StopAllCoroutines() => Host.routines.RemoveAll(r => r.owner == this);
    }
}
