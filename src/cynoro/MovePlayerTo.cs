/*
 * Moves the player's pawn the way MoveActorTo moves an actor. onStart polls for the game mode;
 * after it is found, each execute sends its PawnController toward Target until the pawn is within
 * AcceptanceRadius, then resets the controller and finishes.
 */
using System.Collections;
using UnityEngine;
using framework.utilities.extensions;
using framework.gameframework;

namespace cynoro
{
    public class MovePlayerTo : ScriptedEvent
    {
        [SerializeField]
        [Tooltip("The target we will move towards")]
        private PointOfInterest Target;
        [SerializeField]
        [Tooltip("Acceptance radius when we reached the target")]
        private float AcceptanceRadius;

        private GameModeBase game_mode;

        public override void execute()
        {
            // No movement happens until the game mode lookup succeeds, so the event cannot finish
            // before then.
            if (IsFinished || game_mode == null)
                return;

            var pawn_pos = game_mode.PawnController.OwningPawn.transform.position.to2DXY();
            var target_pos = Target.transform.position.to2DXY();

            // The direction is normalized, so move gets a unit vector at any range. A target 10
            // units away along +x gives (1,0).
            if (Vector2.Distance(pawn_pos, target_pos) > AcceptanceRadius)
            {
                var dir = (target_pos - pawn_pos).normalized;

                game_mode.PawnController.move(dir);
            }
            else
            {
                game_mode.PawnController.reset();
                finishEvent();
            }
        }

        protected override void onStart()
        {
            StartCoroutine(initializeGameMode());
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
    }
}
