/*
 * Follow camera that keeps its focus on the player's DebugPawn. It hooks the game mode's player
 * controller, including one set before this camera starts. It then alternates between listening
 * for possession and for unpossession, so focus is set when a DebugPawn is possessed and cleared
 * when the pawn is released.
 */
using UnityEngine;

using framework.gameframework;
using framework.gameframework.actors.camera;
using framework.gameframework.actors.controllers;

namespace framework.diagnostics.actors {
	public class DebugCamera : FollowCamera<DebugPawn> {
		protected override void Start() {
			base.Start();
			GameModeBase game_mode = GamePlayStatics.get<GameModeBase>();
			game_mode.PlayerControllerSet += onPlayerControllerSet;
			// The game mode sets its player controller as it spawns, before this camera starts.
			if (game_mode.PawnController != null) onPlayerControllerSet(game_mode.PawnController);
		}

		private void onPlayerControllerSet(PawnController playerController) {
			playerController.OnPawnPossessed += onPawnPossessed;
			if (playerController.OwningPawn != null && playerController.OwningPawn is DebugPawn) {
				Focus = playerController.OwningPawn as DebugPawn;
			}
		}

		private void onPawnPossessed(PawnController controller) {
			if (controller.OwningPawn != null && controller.OwningPawn is DebugPawn) {
				Focus = controller.OwningPawn as DebugPawn;
			}
			// The possess handler removes itself and adds the release handler, and the release
			// handler does the reverse, so the camera switches between the two.
			controller.OnPawnPossessed -= onPawnPossessed;
			controller.OnPawnUnPossessed += onPawnUnPossessed;
		}

		private void onPawnUnPossessed(PawnController controller) {
			Focus = null;
			controller.OnPawnUnPossessed -= onPawnUnPossessed;
			controller.OnPawnPossessed += onPawnPossessed;
		}
	}
}
