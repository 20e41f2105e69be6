// Stand-in for UnityEngine.MonoBehaviour: messages called by name, coroutines on scaled time, Invoke, print.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, routine = routine };
            Engine.routines.Add(c);
            c.Step();
            return c;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            var routine = Engine.Invoke(this, Engine.Method(GetType(), methodName, 0), null) as IEnumerator;
            return routine == null ? null : StartCoroutine(routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in Engine.routines) if (c.routine == routine) c.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.routines) if (c.owner == (object)this) c.done = true;
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, due = Engine.time + time });
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        double resumeAt;
        int resumeFrame;

        internal bool Ready
        {
            get { return Engine.frame >= resumeFrame && Engine.time + 1e-6 >= resumeAt; }
        }

        internal void Step()
        {
            bool more = false;
            try { more = routine.MoveNext(); }
            catch (System.Exception e) { Debug.LogError(e); }
            if (!more) { done = true; return; }
            resumeFrame = Engine.frame + 1;
            // Every other yielded value, a Coroutine included, resumes the routine on the next
            // frame, whereas Unity waits for a yielded Coroutine to finish.
            resumeAt = routine.Current is WaitForSeconds w ? Engine.time + w.seconds : 0;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
