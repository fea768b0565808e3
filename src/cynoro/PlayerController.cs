/*
 * Pawn controller for the Player. It forwards move, reset and interact calls to the player's
 * movement component and pawn, and reports velocity, direction and speeds read from that
 * component.
 */
using framework.gameframework;
using framework.gameframework.actors;
using UnityEngine;

namespace cynoro
{
    class PlayerController : framework.gameframework.actors.controllers.PawnController
    {
        private Player player;
        private PlayerMovement player_movement;

        /// <summary>
        /// Each getter falls back to GetComponent on this object if Start has not yet stored the
        /// pawn's movement. Zero velocity gives a zero Direction, as Vector3.normalized does for
        /// near-zero vectors.
        /// </summary>
        public override Vector3 Direction { get {
                if (player_movement == null) {
                    player_movement = GetComponent<PlayerMovement>();
                }
                return player_movement.CurrentVelocity.normalized;
            } }
        public override Vector3 Velocity { get {
                if (player_movement == null)
                {
                    player_movement = GetComponent<PlayerMovement>();
                }
                return player_movement.CurrentVelocity;
            } }

        public override float MovementSpeed { get {
                if (player_movement == null)
                {
                    player_movement = GetComponent<PlayerMovement>();
                }
                return player_movement.MovementSpeed;
            } }

        public override float MaxMovementSpeed {
            get {
                if (player_movement == null)
                {
                    player_movement = GetComponent<PlayerMovement>();
                }
                return player_movement.MaxMovementSpeed;
            } }

        protected override void Start()
        {
            base.Start();

            // Read after base.Start, and expects the owning pawn to be a Player.
            player = OwningPawn as Player;
            player_movement = player.PlayerMovement;
        }

        public void interact() {
            // Does nothing until Start has found the player, or while no handler is subscribed.
            if (player != null && player.OnInteract != null) {
                player.OnInteract.Invoke(player);
            }
        }

        public override void move(Vector2 movement)
        {
            player_movement.startMotion(movement);
        }
        public override void reset()
        {
            player_movement.stopMotion();
        }
    }
}
