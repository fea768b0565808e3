/*
 * Creates a ScriptedEventSequence from its own children and drives it by calling the sequence's
 * update from Update every frame. Start builds the sequence unless create has already done so.
 * create returns a controller already in the scene, or else makes one through ObjectFactory
 * together with a ScriptedEventSequenceHandle.
 */
using UnityEngine;
using framework.gameframework;
using framework.utilities.patterns.factories;

namespace cynoro
{
    public class ScriptedEventSequenceController : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("Start sequence when we begin play")]
        private bool StartOnPlay;

        private ScriptedEventSequence scripted_event_sequence;

        void Start()
        {
            // The null check stops Start from replacing the sequence that create built before
            // Start ran.
            if (scripted_event_sequence == null)
            {
                scripted_event_sequence = new ScriptedEventSequence(StartOnPlay, this);
            }
        }

        // Update is called once per frame
        private void Update()
        {
            scripted_event_sequence.update();
        }

        public ScriptedEventSequence getScriptedEventSequence()
        {
            return scripted_event_sequence;
        }

        public static ScriptedEventSequenceController create()
        {
            var result = GameObject.FindObjectOfType<ScriptedEventSequenceController>();
            if (result != null)
                return result;

            result = ObjectFactory.create <ScriptedEventSequenceController>("scripted_event_sequence_controller", new System.Type[] { typeof(ScriptedEventSequenceHandle) });
            result.scripted_event_sequence = new ScriptedEventSequence(result.StartOnPlay, result);

            return result;
        }
    }
}
