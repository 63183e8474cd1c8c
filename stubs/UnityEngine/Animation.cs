// Stand-in for UnityEngine animation types (Unity engine): Animator, AnimatorStateInfo, StateMachineBehaviour,
// AnimationClip. Nothing is animated.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
    }

    public struct AnimatorStateInfo
    {
    }

    public class Animator : Behaviour
    {
        public void Rebind() { }
    }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}
