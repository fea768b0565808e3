/*
 * Restores player input. onStart looks up the game mode, and the first execute after that
 * activates the PlayerInput on the pawn controller's PlayerInputController and then finishes.
 */
using System.Collections;
using UnityEngine;
using framework.gameframework;

namespace cynoro
{
    public class EnableInput : ScriptedEvent
    {
        private GameModeBase game_mode;

        public override void execute()
        {
            if (IsFinished || game_mode == null)
                return;

            var playerController = game_mode.PawnController.GetComponent<PlayerInputController>();
            playerController.PlayerInput.ActivateInput();

            finishEvent();
        }

        protected override void onStart()
        {
            StartCoroutine(initializeGameMode());
        }

        private IEnumerator initializeGameMode()
        {
            game_mode = GamePlayStatics.get<GameModeBase>();

            // Retries at the end of each frame until the game mode exists; until then execute
            // returns early and the event stays unfinished.
            if (game_mode == null)
            {
                yield return new WaitForEndOfFrame();
                StartCoroutine(initializeGameMode());
            }
        }
    }
}
