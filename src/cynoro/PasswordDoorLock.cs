/*
 * Door lock toggled by entering a password. While a player is in the doorway, interacting opens
 * the PasswordUI HUD and hands it success and fail callbacks. Success flips the lock of the
 * assigned door and queues the matching confirmation monologue; failure queues the failed-password
 * monologue and leaves the lock alone. Both then call a virtual hook that subclasses override. The
 * game mode and ScriptedEventSequence are fetched by coroutines that retry each frame.
 */
using framework.gameframework;
using System.Collections;
using UnityEngine;

namespace cynoro
{
    class PasswordDoorLock : DoorLock
    {
        [SerializeField] private Monologue ConfirmationTextLocked;
        [SerializeField] private Monologue ConfirmationTextUnlocked;
        [SerializeField] private Monologue FailedPasswordText;
        [SerializeField] private Transform InteractionPopup;
        /// <summary>
        /// In this class DoubleDoor names this serialized field, which hides the inherited
        /// DoorLock.DoubleDoor property, so the lock state changed below is that of the door set
        /// here.
        /// </summary>
        [SerializeField] private DoubleDoor DoubleDoor;

        private GameModeBase game_mode;
        private ScriptedEventSequence scripted_event_sequence;

        protected override void onStart()
        {
            // The prompt stays hidden until a player enters the doorway.
            InteractionPopup.gameObject.SetActive(false);
            StartCoroutine(initializeGameMode());
            StartCoroutine(initializeScriptedEventSequence());
        }

        protected override void onPlayerEnteredDoorWay(Player player)
        {
            if (player == null) return;
            InteractionPopup.gameObject.SetActive(true);
            // Added on entry and removed on exit, so only a player inside the doorway can start a
            // password entry.
            player.OnInteract += onPlayerInteraction;
        }

        protected override void onPlayerExitedDoorWay(Player player)
        {
            if (player == null) return;
            InteractionPopup.gameObject.SetActive(false);
            player.OnInteract -= onPlayerInteraction;
        }

        protected virtual void onPasswordSuccess()
        {

        }

        protected virtual void onPasswordFail()
        {

        }

        /// <summary>
        /// Interacting before the game mode is found does nothing. Each interaction sets the
        /// success and fail handlers, replacing those of any earlier interaction or lock.
        /// </summary>
        private void onPlayerInteraction(Player player)
        {
            if (game_mode != null && player != null)
            {
                PasswordUI passwordUI = game_mode.Viewport.getHUD<PasswordUI>();
                passwordUI.startPasswordSubmission();
                passwordUI.onSuccess = onSuccessfullPassword;
                passwordUI.onFail = onFailedPassword;
            }
        }

        private IEnumerator initializeGameMode()
        {
            game_mode = GamePlayStatics.get<GameModeBase>();
            if (game_mode == null)
            {
                yield return new WaitForEndOfFrame();
                StartCoroutine(initializeGameMode());
            }
        }

        private void onSuccessfullPassword()
        {
            // Locked door: the unlocked message plays and the door unlocks; otherwise the locked
            // message plays and the door locks.
            if (DoubleDoor.IsLocked)
            {
				if (scripted_event_sequence != null && ConfirmationTextUnlocked != null)
				{
					scripted_event_sequence.enqueNewEvent(StartMonologue.create(ConfirmationTextUnlocked));
				}
				else
				{
					// A missing sequence or message only logs a warning; the lock still changes.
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
            }
            else
            {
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

            // The hook runs after the lock state has changed and the message is queued, so an
            // override sees the new state.
            onPasswordSuccess();
        }

        private void onFailedPassword()
        {
			if (scripted_event_sequence != null && FailedPasswordText != null)
			{
				scripted_event_sequence.enqueNewEvent(StartMonologue.create(FailedPasswordText));
			}
			else
			{
				if (scripted_event_sequence == null)
				{
					UnityEngine.Debug.LogWarning("Scripted event sequence is null", gameObject);
				}

				if (FailedPasswordText == null)
				{
					UnityEngine.Debug.LogWarning("FailedPasswordText is null", gameObject);
				}
			}

            // Failure leaves the lock unchanged; only the message and the hook run.
            onPasswordFail();
        }

        private IEnumerator initializeScriptedEventSequence()
        {
            scripted_event_sequence = GamePlayStatics.get<ScriptedEventSequence>();
            if (scripted_event_sequence == null)
            {
                yield return new WaitForEndOfFrame();
                StartCoroutine(initializeScriptedEventSequence());
            }
        }
    }
}
