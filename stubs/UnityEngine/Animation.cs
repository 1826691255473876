// A stand-in for the Unity engine (see the README): animator parameters and sprites. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, (float length, StateMachineBehaviour[] behaviours)> states = new Dictionary<string, (float, StateMachineBehaviour[])>();

        // Setting a bool true that the host tied to a state enters it.
        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            bools[name] = value;
            if (value && !was && states.TryGetValue(name, out var state))
            {
                foreach (var behaviour in state.behaviours)
                {
                    behaviour.OnStateEnter(this, new AnimatorStateInfo { length = state.length }, 0);
                }
            }
        }

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        // No clips are played here.
        public void Play(string stateName)
        {
        }

        // For the host: ties a bool to a state with a clip of this length and these behaviours.
        public void AddState(string boolName, float length, params StateMachineBehaviour[] behaviours)
        {
            states[boolName] = (length, behaviours);
        }
    }

    public struct AnimatorStateInfo
    {
        public float length;
    }

    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
        public Bounds bounds;
    }

    public struct Bounds
    {
        public Vector3 size;
    }
}
