// Stand-in for Unity coroutines (Unity engine): Coroutine, WaitForSeconds, AsyncOperation, and the scheduler
// that resumes them each frame after Update.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's WaitForSeconds, this class does not derive from YieldInstruction; it only
    /// holds the delay that the scheduler reads.
    /// </summary>
    public sealed class WaitForSeconds
    {
        internal readonly float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    // Everything here finishes at once, so waiting for an AsyncOperation takes one frame.
    public class AsyncOperation
    {
    }

    /// <summary>
    /// Unity's Coroutine derives from YieldInstruction and has no members of its own; this one is a
    /// plain class that holds the scheduler's state.
    /// </summary>
    public sealed class Coroutine
    {
        internal MonoBehaviour m_owner;
        internal string m_methodName;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal bool m_done;
        internal int m_resumeFrame;         // not before this frame
        internal float m_resumeTime;        // not before this Time.time (WaitForSeconds)
        internal Coroutine m_waitFor;       // resume when that one is done
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> s_all = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_owner = owner, m_methodName = methodName };
            co.m_stack.Push(routine);
            s_all.Add(co);
            Advance(co);
            return co;
        }

        // Runs the coroutine until its next yield, then records what it waits for.
        static void Advance(Coroutine co)
        {
            co.m_waitFor = null;
            co.m_resumeTime = 0f;
            while (true)
            {
                IEnumerator top = co.m_stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { World.Report(e); co.m_done = true; return; }
                if (co.m_done) return;
                if (!moved)
                {
                    co.m_stack.Pop();
                    if (co.m_stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                co.m_resumeFrame = Time.frameCount + 1;
                switch (top.Current)
                {
                    case WaitForSeconds wait:
                        co.m_resumeTime = Time.time + wait.m_seconds;
                        return;
                    case Coroutine other:
                        co.m_waitFor = other;
                        return;
                    case IEnumerator nested:
                        co.m_stack.Push(nested);
                        continue;
                    default:
                        return; // null, AsyncOperation (always done) and anything else: next frame
                }
            }
        }

        // A coroutine that ends resumes at once the coroutines that wait for it (yield return StartCoroutine(...)).
        static void Finish(Coroutine co)
        {
            co.m_done = true;
            foreach (Coroutine waiting in s_all.ToArray())
                if (waiting.m_waitFor == co && !waiting.m_done && !waiting.m_owner.m_destroyed && waiting.m_owner.gameObject.activeInHierarchy)
                    Advance(waiting);
        }

        static bool Ready(Coroutine co)
        {
            if (Time.frameCount < co.m_resumeFrame) return false;
            if (co.m_resumeTime > 0f && Time.time < co.m_resumeTime) return false;
            return co.m_waitFor == null || co.m_waitFor.m_done;
        }

        // One pass over the running coroutines, after Update.
        internal static void Tick()
        {
            foreach (Coroutine co in s_all.ToArray())
            {
                if (co.m_done) continue;
                if (co.m_owner.m_destroyed || !co.m_owner.gameObject.activeInHierarchy) { co.m_done = true; continue; }
                if (Ready(co)) Advance(co);
            }
            s_all.RemoveAll(co => co.m_done);
        }

        internal static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine co in s_all)
                if (co.m_owner == (object)owner && co.m_methodName == methodName) co.m_done = true;
        }

        internal static void Stop(Coroutine co)
        {
            if (co != null) co.m_done = true;
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_all)
                if (co.m_owner == (object)owner) co.m_done = true;
        }

        internal static void StopAllOn(GameObject go)
        {
            foreach (Coroutine co in s_all)
                if (co.m_owner.m_gameObject == (object)go) co.m_done = true;
        }

        internal static void Clear()
        {
            foreach (Coroutine co in s_all) co.m_done = true;
            s_all.Clear();
        }
    }
}
