// Stand-in for spine-unity (namespace Spine.Unity): SkeletonAnimation holding an AnimationState, and the wait-for-complete yield instruction.
using System.Collections;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        readonly Spine.AnimationState m_state = new Spine.AnimationState();

        public Spine.AnimationState state
        {
            get { return m_state; }
        }

        public Spine.AnimationState AnimationState
        {
            get { return m_state; }
        }
    }

    // Nothing is animated here, so the track counts as complete after one frame.
    public class WaitForSpineAnimationComplete : IEnumerator
    {
        bool m_waited;

        /// <summary>
        /// The track entry is ignored; spine-unity waits for its Complete event.
        /// </summary>
        public WaitForSpineAnimationComplete(Spine.TrackEntry trackEntry)
        {
        }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            if (m_waited)
                return false;
            m_waited = true;
            return true;
        }

        public void Reset()
        {
            m_waited = false;
        }
    }
}
