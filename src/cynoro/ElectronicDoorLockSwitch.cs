/*
 * Lets a Player standing in this switch's trigger toggle the lock of an assigned DoubleDoor by
 * interacting. Overlap events from TriggerOverlapCollector show or hide a prompt and add or remove
 * the interaction handler on the player. Each interaction queues a confirmation monologue on the
 * ScriptedEventSequence and then flips the lock. The sequence is found by a coroutine that retries
 * each frame.
 */
using framework.components.trigger;
using framework.gameframework;
using System.Collections;
using UnityEngine;

namespace cynoro
{
    [RequireComponent(typeof(TriggerOverlapCollector))]
    public class ElectronicDoorLockSwitch : MonoBehaviour
    {
        [SerializeField] private Monologue ConfirmationTextLocked;
        [SerializeField] private Monologue ConfirmationTextUnlocked;
        [SerializeField] private Transform InteractionPopup;
        [SerializeField] private DoubleDoor DoubleDoor;

        private TriggerOverlapCollector collector;
        private ScriptedEventSequence scripted_event_sequence;

        private void Start()
        {
            InteractionPopup.gameObject.SetActive(false);
            collector = GetComponent<TriggerOverlapCollector>();
            collector.Collection.onGameObjectAdded += onGameObjectAdded;
            collector.Collection.onGameObjectRemoved += onGameObjectRemoved;
            StartCoroutine(initializeScriptedEventSequence());
        }

        private void onGameObjectAdded(TriggerOverlapCollection collection, GameObject obj)
        {
            Player player = obj.GetComponent<Player>();
            if (player != null)
            {
                InteractionPopup.gameObject.SetActive(true);
                // Subscribed only while overlapping, so interacting elsewhere doesn't reach this
                // switch; the matching removal is in onGameObjectRemoved.
                player.OnInteract += onPlayerInteraction;
            }
        }

        private void onGameObjectRemoved(TriggerOverlapCollection collection, GameObject obj)
        {
            Player player = obj.GetComponent<Player>();
            if (player != null)
            {
                InteractionPopup.gameObject.SetActive(false);
                player.OnInteract -= onPlayerInteraction;
            }
        }

        private void onPlayerInteraction(Player player)
        {
			// A locked door gets the unlocked message and is unlocked; otherwise the locked
			// message plays and the door is locked.
			if (DoubleDoor.IsLocked)
			{
				if (scripted_event_sequence != null && ConfirmationTextUnlocked != null)
				{
					scripted_event_sequence.enqueNewEvent(StartMonologue.create(ConfirmationTextUnlocked));
				}
				else
				{
					// A missing sequence or message only logs a warning; the lock state below
					// still changes.
					if (scripted_event_sequence == null)
					{
						UnityEngine.Debug.LogWarning("Scripted event sequence is null", gameObject);
					}

					if (ConfirmationTextUnlocked == null)
					{
						UnityEngine.Debug.LogWarning("ConfirmationTextUnlocked is null", gameObject);
					}
				}

				DoubleDoor.unlockIt();
				return;
			}
			
			if (scripted_event_sequence != null && ConfirmationTextLocked != null)
			{
				scripted_event_sequence.enqueNewEvent(StartMonologue.create(ConfirmationTextLocked));
			}
			else
			{
				if (scripted_event_sequence == null)
				{
					UnityEngine.Debug.LogWarning("Scripted event sequence is null", gameObject);
				}

				if (ConfirmationTextLocked == null)
				{
					UnityEngine.Debug.LogWarning("ConfirmationTextLocked is null", gameObject);
				}
			}

			DoubleDoor.lockIt();
		}

        private IEnumerator initializeScriptedEventSequence()
        {
            scripted_event_sequence = GamePlayStatics.get<ScriptedEventSequence>();
            // Retries after each end of frame; interactions before this succeeds fall into the
            // warning branch.
            if (scripted_event_sequence == null)
            {
                yield return new WaitForEndOfFrame();
                StartCoroutine(initializeScriptedEventSequence());
            }
        }
    }
}
