/*
 * Forms the base for one step of a scripted scene. Unity's Start runs the subclass setup in
 * onStart, a runner calls execute repeatedly, and finishEvent marks the step done and raises
 * onFinished so Sequence, Cluster or ScriptedEventSequence can move on.
 */
using UnityEngine;

namespace cynoro
{
    public abstract class ScriptedEvent : MonoBehaviour
    {
        public delegate void EventBehaviour();
        public EventBehaviour onFinished;

        [SerializeField]
        [Tooltip("Block player input")]
        private bool BlockInput;

        private bool is_finished;

        public bool Blocking { get { return BlockInput; } }
        public bool IsFinished { get { return is_finished; } }

        void Start()
        {
            onFinished += () => { is_finished = true; };
            onStart();
        }

        protected abstract void onStart();
        public abstract void execute();

        protected void finishEvent()
        {
            is_finished = true;

            if (onFinished != null)
                onFinished.Invoke();
        }
    }
}
