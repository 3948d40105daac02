// Stand-in for Unity's MonoBehaviour and its coroutines (UnityEngine: MonoBehaviour, Coroutine,
// YieldInstruction, WaitForSeconds, WaitForSecondsRealtime, AsyncOperation): coroutines with
// frame, scaled and real-time waits and waits on an operation, stopped by their handle, and Invoke
// by method name.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [System.NonSerialized] internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) => routine.done = true;
        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Invocation(this, methodName, Time.time + time, -1f));
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Invocation(this, methodName, Time.time + time, repeatRate));
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone => true;
    }

    /// <summary>A running coroutine: its enumerator and what it waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        private readonly IEnumerator _routine;
        private object _wait;
        private float _until;
        private int _resumeFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; _routine = routine; }

        internal bool Ready => _wait switch
        {
            AsyncOperation op => op.isDone,
            WaitForSeconds _ => Time.time >= _until,
            WaitForSecondsRealtime _ => Time.unscaledTime >= _until,
            _ => Time.frameCount >= _resumeFrame,
        };

        /// <summary>Runs to the next yield, or to the end.</summary>
        internal void Advance()
        {
            if (done) return;
            if (!_routine.MoveNext()) { done = true; return; }
            _wait = _routine.Current;
            if (_wait is WaitForSeconds w) _until = Time.time + w.seconds;
            if (_wait is WaitForSecondsRealtime r) _until = Time.unscaledTime + r.seconds;
            _resumeFrame = Time.frameCount + 1;
        }
    }
}
