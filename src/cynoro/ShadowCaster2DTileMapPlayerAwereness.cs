/*
 * Switches child shadow casters on and off by the player's distance. Start gathers the
 * ShadowCasterPlayerAwareness children and polls for the game mode's pawn. setPawn hands every
 * child the pawn's transform, and the PawnChanged and PlayerControllerSet events keep that
 * current. FixedUpdate activates children whose bounds center lies within Radius and deactivates
 * the rest.
 */
using System.Collections;
using UnityEngine;
using framework.gameframework;
using framework.gameframework.actors;
using framework.gameframework.actors.controllers;

namespace cynoro
{
    public class ShadowCaster2DTileMapPlayerAwereness : MonoBehaviour
    {
        /// <summary>
        /// This is filled once in Start, and GetComponentsInChildren without arguments skips
        /// children that are inactive at that moment.
        /// </summary>
        private ShadowCasterPlayerAwareness[] player_awerness;
        [SerializeField]
        private float Radius = 10.0f;
        [SerializeField]
        private bool HeightAware;

        private Pawn player;

        void Start()
        {
            player_awerness = GetComponentsInChildren<ShadowCasterPlayerAwareness>();
            StartCoroutine(loadPawn());
        }

        private void FixedUpdate()
        {
            if (player == null)
                return;
            foreach (ShadowCasterPlayerAwareness awerness in player_awerness)
            {
                // The distance is measured in 3D, so z counts. Example: center (0,0,0), pawn
                // (6,8,0), Radius 10: the distance is 10, which is not below 10, so the child is
                // deactivated.
                if (Vector3.Distance(awerness.CenterPoint, player.transform.position) < Radius)
                {
                    awerness.enabled = true;
                    if (HeightAware)
                    {
                        // With HeightAware, a child in range stays active only while the pawn is
                        // higher than its TargetPoint; the activeInHierarchy check skips SetActive
                        // when nothing would change.
                        bool is_above = player.transform.position.y > awerness.TargetPoint.y;
                        if (awerness.gameObject.activeInHierarchy != is_above)
                            awerness.gameObject.SetActive(is_above);
                    }
                    else
                    {
                        awerness.gameObject.SetActive(true);
                    }
                }
                else
                {
                    awerness.gameObject.SetActive(false);
                }
            }
        }

        private void onPawnChanged(Pawn oldPawn, Pawn newPawn)
        {
            setPawn(newPawn);
        }

        void onPlayerControllerSet(PawnController playerController)
        {
            setPawn(playerController.OwningPawn);
        }

        private IEnumerator loadPawn()
        {
            // Waits a frame, then retries until both the game mode and its Pawn exist.
            yield return new WaitForEndOfFrame();

            var game_mode = GamePlayStatics.get<GameModeBase>();
            if (game_mode != null && game_mode.Pawn != null)
            {
                game_mode.PlayerControllerSet += onPlayerControllerSet;
                game_mode.PawnChanged += onPawnChanged;
                setPawn(game_mode.Pawn);
            }
            else
            {
                StartCoroutine(loadPawn());
            }
        }

        private void setPawn(Pawn newPawn)
        {
            if (player != newPawn)
            {
                player = newPawn;
                foreach (ShadowCasterPlayerAwareness awerness in player_awerness)
                {
                    awerness.Target = player != null ? player.transform : null;
                }
            }
        }
    }
}
