// Stand-in for the Unity engine (UnityEngine): coroutines and the yield instructions they wait on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class YieldInstruction { }

public sealed class WaitForSeconds : YieldInstruction
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public sealed class WaitForEndOfFrame : YieldInstruction { }

// A running coroutine: a stack of iterators (a yielded IEnumerator runs as a sub-coroutine) and what it waits for.
public sealed class Coroutine : YieldInstruction
{
    internal readonly MonoBehaviour owner;
    readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
    object waitingFor;
    int yieldFrame;
    float resumeTime;
    internal bool done, endOfFrame;

    internal Coroutine(MonoBehaviour owner, IEnumerator routine)
    {
        this.owner = owner;
        stack.Push(routine);
    }

    internal void Stop() => done = true;

    internal bool Ready()
    {
        if (endOfFrame) return true;
        if (Time.frameCount <= yieldFrame) return false;
        return waitingFor switch
        {
            WaitForSeconds _ => Time.time >= resumeTime,
            Coroutine other => other.done,
            WWW www => www.isDone,
            _ => true,
        };
    }

    // Runs the coroutine up to its next yield (or its end).
    internal void Advance()
    {
        while (!done)
        {
            var top = stack.Peek();
            bool more;
            try { more = top.MoveNext(); }
            catch (Exception e)
            {
                Debug.LogException(e, owner);
                done = true;
                return;
            }
            if (done) return;
            if (!more)
            {
                stack.Pop();
                if (stack.Count == 0) done = true;
                continue;
            }
            var value = top.Current;
            if (value is IEnumerator nested) { stack.Push(nested); continue; }
            waitingFor = value;
            yieldFrame = Time.frameCount;
            endOfFrame = value is WaitForEndOfFrame;
            if (value is WaitForSeconds w) resumeTime = Time.time + w.seconds;
            return;
        }
    }
}
