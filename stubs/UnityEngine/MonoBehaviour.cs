// Stand-in for the Unity engine: scripts and their coroutines.
using System.Collections;
using System.Linq;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Start(routine, null); }
        public Coroutine StartCoroutine(string methodName)
        {
            // A method name that does not exist throws a NullReferenceException here, whereas
            // Unity logs that the coroutine couldn't be started.
            return Start((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null), methodName);
        }

        Coroutine Start(IEnumerator routine, string name)
        {
            var c = new Coroutine { routine = routine, name = name, owner = this };
            if (!gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + this.name + "' is inactive!");
                c.done = true;
                return c;
            }
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (var c in Engine.coroutines.Where(c => c.owner == this && c.name == methodName)) c.done = true;
        }
        public void StopAllCoroutines() { Engine.StopCoroutines(this); }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal string name;
        internal MonoBehaviour owner;
        internal bool done;
        internal object wait;
        internal double until;
        internal int frame;

        internal bool Ready(bool fixedPhase)
        {
            if (done || frame == Time.frameCount) return false;
            if (wait is WaitForFixedUpdate) return fixedPhase;
            if (fixedPhase) return false;
            if (wait is WaitForSeconds) return Time.timeD >= until - 1e-6;
            if (wait is WWW) return ((WWW)wait).isDone;
            if (wait is Coroutine) return ((Coroutine)wait).done;
            return true;
        }

        internal void Step()
        {
            bool more;
            try { more = routine.MoveNext(); }
            catch (System.Exception e) { Engine.Report(owner, name ?? "coroutine", e); more = false; }
            if (!more) { done = true; return; }
            wait = routine.Current;
            frame = Time.frameCount;
            if (wait is WaitForSeconds) until = Time.timeD + ((WaitForSeconds)wait).seconds;
            if (wait is IEnumerator) wait = owner.StartCoroutine((IEnumerator)wait);
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
}
