/*
 * Moves its possessed pawn each physics step along a direction, at a speed fixed at Awake and
 * capped by MaxMoveSpeed; reset zeroes the motion.
 */
using UnityEngine;
using framework.gameframework;

namespace framework.gameframework.actors.controllers
{
    public class DefaultPawnController : PawnController
    {
        public const string PLAYER_TAG = "Player";

        [SerializeField, Tooltip("Incrementation of the velocity each frame, multiplied with delta time")] float MoveSpeed = 50.0f;
        [SerializeField, Tooltip("Maximum velocity our player is about to reach")] float MaxMoveSpeed = 10.0f;

        private float current_move_speed = 0.0f;
        private Vector3 velocity = Vector3.zero;
        private Vector3 direction = Vector3.zero;

        public override Vector3 Direction { get => direction; }
        public override Vector3 Velocity { get => velocity; }
        public override float MovementSpeed { get => current_move_speed; }
        public override float MaxMovementSpeed { get => MaxMoveSpeed; }

        #region Main
        protected override void Awake()
        {
            base.Awake();
            // MoveSpeed is copied once here, so later changes to the field do not change
            // MovementSpeed.
            current_move_speed = MoveSpeed;
        }

        protected override void Start()
        {
            base.Start();
        }

        protected override void FixedUpdate()
        {
            base.FixedUpdate();
            // Per-step displacement: with MoveSpeed 50 and fixedDeltaTime 0.02, a unit direction
            // gives length 1, below the cap of 10.
            velocity = direction * ( MovementSpeed * Time.fixedDeltaTime );
            velocity = Vector3.ClampMagnitude( velocity, MaxMoveSpeed );

            move( velocity );
        }
        #endregion

        public override void move(Vector2 movement)
        {
            if (OwningPawn == null) return;
            // The Vector3 velocity arrives as a Vector2, so its z is dropped and the pawn moves
            // only in x and y.
            OwningPawn.transform.position += (Vector3) movement;
        }

        public override void reset()
        {
            velocity = Vector3.zero;
            direction = Vector3.zero;
        }
    }
}
