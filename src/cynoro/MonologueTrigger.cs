/*
 * Trigger that plays a Monologue asset. Entering switches the player's input to the conversation
 * map, listens for the dialog box closing and starts the monologue. From Awake, the DialogManager
 * reference is polled each frame until GamePlayStatics returns it.
 */
using framework.gameframework;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace cynoro
{
    public class MonologueTrigger : ConversationTrigger
    {
        [SerializeField]
        private Monologue monologue;

        private DialogManager dialog_manager;
        private PlayerInputController input_controller;

        private void Awake()
        {
            StartCoroutine(initializeDialogManager());
        }

        public override void triggerConversation(Player player)
        {
            // Requires a PlayerInputController on the player's OwningController and a dialog
            // manager already found. The controller is kept for the close handler.
            input_controller = player.OwningController.GetComponent<PlayerInputController>();
            input_controller.setInputActionMap(InputActionMapType.CONVERSATION);
            // Unsubscribed again when the box closes, so handlers do not pile up.
            dialog_manager.ClosedDialogBox += onClosedDialogBox;

            dialog_manager.startConversation(monologue);
        }

        IEnumerator initializeDialogManager()
        {
            dialog_manager = GamePlayStatics.get<DialogManager>();
            if (dialog_manager == null)
            {
                // Waits until the end of the frame, then a new run of this coroutine retries the
                // lookup.
                yield return new WaitForEndOfFrame();
                StartCoroutine(initializeDialogManager());
            }
        }

        private void onClosedDialogBox()
        {
            dialog_manager.ClosedDialogBox -= onClosedDialogBox;
            // Always restores PLAYER controls when the dialog box closes.
            input_controller.setInputActionMap(InputActionMapType.PLAYER);
        }
    }
}
