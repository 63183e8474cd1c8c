// Stand-in for UnityEngine animation types (Unity engine): Animator, AnimatorStateInfo, StateMachineBehaviour,
// ScriptableObject, AnimationClip. Nothing is animated.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }

    public class AnimationClip : Object
    {
        public float length => 0f;
    }

    public struct AnimatorStateInfo
    {
    }

    public class Animator : Behaviour
    {
        public void Rebind() { }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}
