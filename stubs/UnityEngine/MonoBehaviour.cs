// Stand-in for Unity's MonoBehaviour and its coroutines (UnityEngine: MonoBehaviour, Coroutine,
// YieldInstruction, WaitForSeconds, WaitForSecondsRealtime, AsyncOperation): coroutines with
// scaled and real-time waits and nested enumerators, and Invoke by method name.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [System.NonSerialized] internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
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

    /// <summary>A running coroutine: a stack of enumerators and what the top one waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        private object _wait;
        private float _until;
        private int _resumeFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; _stack.Push(routine); }

        internal bool Ready => _wait switch
        {
            Coroutine c => c.done,
            AsyncOperation op => op.isDone,
            WaitForSeconds _ => Time.time >= _until,
            WaitForSecondsRealtime _ => Time.unscaledTime >= _until,
            _ => Time.frameCount >= _resumeFrame,
        };

        /// <summary>Runs until the next yield that waits, or to the end.</summary>
        internal void Advance()
        {
            while (_stack.Count > 0 && !done)
            {
                IEnumerator top = _stack.Peek();
                if (!top.MoveNext()) { _stack.Pop(); continue; }
                if (top.Current is IEnumerator inner) { _stack.Push(inner); continue; }
                _wait = top.Current;
                if (_wait is WaitForSeconds w) _until = Time.time + w.seconds;
                if (_wait is WaitForSecondsRealtime r) _until = Time.unscaledTime + r.seconds;
                _resumeFrame = Time.frameCount + 1;
                return;
            }
            done = true;
        }
    }
}
