/*
 * Each frame turns this object so its local up axis points from the player's screen position
 * toward the mouse cursor.
 */
using framework.gameframework;
using framework.gameframework.actors.camera;
using UnityEngine;
using UnityEngine.InputSystem;

namespace cynoro
{
    class FlashlightMovement : MonoBehaviour
    {
        private GameModeBase game_mode;
        private CameraManager camera_manager;
        private Player player;

        private void Start()
        {
            game_mode = GamePlayStatics.get<GameModeBase>();
            camera_manager = GamePlayStatics.get<CameraManager>();
            player = game_mode.Pawn as Player;   
        }

        private void Update()
        {
            Vector3 mousePos = Mouse.current.position.ReadValue();
            var playerPos = camera_manager.ActiveCamera.WorldToScreenPoint(player.transform.position);
            var direction = (mousePos - playerPos).normalized;
            // LookRotation keeps forward on the z axis and projects direction into the screen
            // plane. For example, a mouse 100 px right of the player gives a -90° turn about z.
            transform.rotation = Quaternion.LookRotation(Vector3.forward, direction);
        }
    }
}
