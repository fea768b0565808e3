using UnityEngine;

namespace cynoro
{
    /// <summary>
    /// Stores the latest movement input; each subclass applies it in its own Update.
    /// </summary>
    public abstract class PlayerMovement : CharacterMovement
    {
        [SerializeField]
        private float Speed = 10.0f;


        /// <summary>
        /// Max speed of the character
        /// </summary>
        [SerializeField]
        private float MaxSpeed = 10.0f;

        /// <summary>
        /// Translates the entities to update their position
        /// </summary>
        protected abstract void Update();

        /// <summary>
        /// Speed of the entity
        /// </summary>
        public float MovementSpeed { get { return Speed; } }
        /// <summary>
        /// maximal successfully reachable speed of the entitiy
        /// </summary>
        public float MaxMovementSpeed { get { return MaxSpeed; } }

        private Vector2 movement_input;
        protected Vector2 MovementInput { get { return movement_input; } }

        /// <summary>
        /// The input is kept as given, with no clamping to Speed or MaxSpeed here.
        /// </summary>
        public override void startMotion(Vector2 movementInput)
        {
            movement_input = movementInput;
        }

        public override void stopMotion()
        {
            movement_input = Vector2.zero;
        }
    }
}
