/*
 * Plays a Monologue through the DialogManager and finishes when the dialog box closes. onStart
 * starts polling coroutines for the DialogManager and the game mode. execute waits for both,
 * switches the player's input map to CONVERSATION, listens for ClosedDialogBox and starts the
 * monologue. onConversationEnd restores the PLAYER map and finishes.
 */
using System.Collections;
using UnityEngine;
using framework.gameframework;
using framework.utilities.patterns.factories;

namespace cynoro
{ 
    public class StartMonologue : ScriptedEvent
    {
        [SerializeField]
        private Monologue monologue;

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

            dialog_manager.ClosedDialogBox += onConversationEnd;

            dialog_manager.startConversation(monologue);
            conversation_started = true;
        }

        protected override void onStart()
        {
            dialog_manager = null;
            // Both lookups are cleared before polling, so execute waits until each coroutine has
            // found its object.
            game_mode = null;
            conversation_started = false;

            StartCoroutine(initializeDialogManager());
            StartCoroutine(initializeGameMode());
        }

        private IEnumerator initializeDialogManager()
        {
            dialog_manager = GamePlayStatics.get<DialogManager>();

            if (dialog_manager == null)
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
            // Unsubscribing stops a later dialog box closing from finishing this event again or
            // switching input back.
            dialog_manager.ClosedDialogBox -= onConversationEnd;

            var player_controller = game_mode.PawnController.GetComponent<PlayerInputController>();
            player_controller.setInputActionMap(InputActionMapType.PLAYER);

            finishEvent();
        }

        /// <summary>
        /// Builds a StartMonologue through ObjectFactory and sets the monologue it will play.
        /// </summary>
        public static StartMonologue create(Monologue monologue)
        {
            StartMonologue result = ObjectFactory.create<StartMonologue>("start_monologue");
            result.monologue = monologue;
            result.initializeDialogManager();
            result.initializeGameMode();

            return result;
        }
    }
}
