/*
 * Queues the ScriptedEvent on its own GameObject when a Player enters its 2D trigger, and destroys
 * itself once that event finishes. Start polls every frame until the scene's ScriptedEventSequence
 * is available.
 */
using System.Collections;
using UnityEngine;
using framework.gameframework;

namespace cynoro
{
    public class ScriptedEventTrigger : MonoBehaviour
    {
        private ScriptedEventSequence scripted_event_sequence;
        private bool event_queued;

        // Start is called before the first frame update
        private void Start()
        {
            StartCoroutine(initializeScriptedEventSequence());
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            var player = collision.GetComponent<Player>();
            // Colliders that have no Player component are ignored.
            if (player == null)
                return;

            // Entering again before the event finishes does not queue the same event a second time.
            if (event_queued)
                return;

            var evt = GetComponent<ScriptedEvent>();

            if (evt == null)
            {
                Debug.LogWarning("ScriptedEventTrigger created with no attached event", gameObject);
                return;
            }

            // The sequence also destroys the event's object when it finishes, and both handlers
            // target this same GameObject.
            evt.onFinished += onEventFinished;

            scripted_event_sequence.enqueNewEvent(evt);
            event_queued = true;
        }

        private IEnumerator initializeScriptedEventSequence()
        {
            scripted_event_sequence = GamePlayStatics.get<ScriptedEventSequence>();

            // Retries at the end of each frame until the sequence can be found.
            if (scripted_event_sequence == null)
            {
                yield return new WaitForEndOfFrame();
                StartCoroutine(initializeScriptedEventSequence());
            }
        }

        private void onEventFinished()
        {
            Destroy(this.gameObject);
        }
    }
}
