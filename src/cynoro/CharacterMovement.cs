using UnityEngine;

namespace cynoro
{
    /// <summary>
    /// Moves a character from the motion it is given.
    /// </summary>
    public abstract class CharacterMovement : MonoBehaviour
    {
        /// <summary>
        /// Velocity of the last movement, in units per second.
        /// </summary>
        public Vector3 CurrentVelocity { get; protected set; }

        public abstract void startMotion(Vector2 movementInput);

        public abstract void stopMotion();
    }
}
