/*
 * Plays a Dialogue through the DialogManager and finishes when the dialog box closes. onStart
 * starts two polling coroutines, one for the DialogManager and one for the game mode. execute
 * waits for both, then switches the player's input map to CONVERSATION, listens for
 * ClosedDialogBox and starts the conversation. onConversationEnd undoes both steps and finishes.
 */
using System.Collections;
using UnityEngine;
using framework.gameframework;
using framework.utilities.patterns.factories;

namespace cynoro
{
    public class StartDialogue : ScriptedEvent
    {
        [SerializeField]
        private Dialogue dialogue;

        private DialogManager dialog_manager;
        private GameModeBase game_mode;

        private bool conversation_started;

        public override void execute()
        {
            // conversation_started lets only the first ready execute act, since the runner calls
            // execute every frame.
            if (IsFinished || conversation_started || dialog_manager == null || game_mode == null)
                return;

            var player_controller = game_mode.PawnController.GetComponent<PlayerInputController>();
            player_controller.setInputActionMap(InputActionMapType.CONVERSATION);

            // Subscribing before startConversation means a ClosedDialogBox raised while the
            // conversation starts still reaches onConversationEnd.
            dialog_manager.ClosedDialogBox += onConversationEnd;

            dialog_manager.startConversation(dialogue);
            conversation_started = true;
        }

        protected override void onStart()
        {
            dialog_manager = null;
            conversation_started = false;

            StartCoroutine(initializeDialogManager());
            StartCoroutine(initializeGameMode());
        }

        private IEnumerator initializeDialogManager()
        {
            dialog_manager = GamePlayStatics.get<DialogManager>();

            if(dialog_manager == null)
            {
                yield return new WaitForEndOfFrame();
                StartCoroutine(initializeDialogManager());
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

        private void onConversationEnd()
        {
            // Unsubscribing stops a later dialog box closing, from another conversation, from
            // finishing this event again or switching input.
            dialog_manager.ClosedDialogBox -= onConversationEnd;

            var player_controller = game_mode.PawnController.GetComponent<PlayerInputController>();
            player_controller.setInputActionMap(InputActionMapType.PLAYER);

            finishEvent();
        }

        /// <summary>
        /// Builds a StartDialogue through ObjectFactory and sets the dialogue it will play.
        /// </summary>
        public static StartDialogue create(Dialogue dialogue)
        {
            StartDialogue result = ObjectFactory.create<StartDialogue>("start_dialog");
            result.dialogue = dialogue;
            result.initializeDialogManager();
            result.initializeGameMode();

            return result;
        }
    }
}
