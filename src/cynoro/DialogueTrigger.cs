/*
 * Trigger that plays a Dialogue asset. On entry it switches the player's input to the conversation
 * map, listens for the box closing and starts the dialogue; closing restores player controls. From
 * Awake, the DialogManager is polled until it exists.
 */
using framework.gameframework;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace cynoro
{
    public class DialogueTrigger : ConversationTrigger
    {
        [SerializeField]
        private Dialogue dialogue;

        private DialogManager dialog_manager;
        private PlayerInputController input_controller;

        private void Awake()
        {
            StartCoroutine(initializeDialogManager());
        }

        public override void triggerConversation(Player player)
        {
            // The player's OwningController must carry a PlayerInputController, and
            // initializeDialogManager must already have found the manager.
            input_controller = player.OwningController.GetComponent<PlayerInputController>();
            input_controller.setInputActionMap(InputActionMapType.CONVERSATION);
            // Unsubscribed again when the box closes, so handlers do not pile up.
            dialog_manager.ClosedDialogBox += onClosedDialogBox;

            dialog_manager.startConversation(dialogue);
        }

        IEnumerator initializeDialogManager()
        {
            dialog_manager = GamePlayStatics.get<DialogManager>();
            if (dialog_manager == null)
            {
                // Each failed lookup waits until the end of the frame and starts a new run of this
                // coroutine, so polling continues until one succeeds.
                yield return new WaitForEndOfFrame();
                StartCoroutine(initializeDialogManager());
            }
        }

        private void onClosedDialogBox()
        {
            dialog_manager.ClosedDialogBox -= onClosedDialogBox;
            input_controller.setInputActionMap(InputActionMapType.PLAYER);
        }
    }
}
