/*
 * Shows a sprite through the viewport's FullScreenImageUI HUD. onStart polls for the game mode;
 * the first execute after it is found sets the image, displays it and finishes in the same call,
 * without waiting on the UI.
 */
using System.Collections;
using UnityEngine;
using framework.gameframework;

namespace cynoro
{
    public class ShowFullScreenImage : ScriptedEvent
    {
        [SerializeField]
        private Sprite Image;

        private GameModeBase game_mode;

        public override void execute()
        {
            if (IsFinished || game_mode == null)
                return;

            var imageUI = game_mode.Viewport.getHUD<FullScreenImageUI>();
            imageUI.setImage(Image);
            imageUI.displayImage();

            finishEvent();
        }

        protected override void onStart()
        {
            StartCoroutine(initializeGameMode());
        }

        private IEnumerator initializeGameMode()
        {
            game_mode = GamePlayStatics.get<GameModeBase>();

            // Retries at the end of each frame; until the game mode is found, execute returns
            // early and the event stays unfinished.
            if (game_mode == null)
            {
                yield return new WaitForEndOfFrame();
                StartCoroutine(initializeGameMode());
            }
        }
    }
}
