using UnityEngine;

namespace cynoro
{
    /// <summary>
    /// Moves the transform each Update by the movement input times MovementSpeed, the speed capped
    /// at MaxMovementSpeed.
    /// </summary>
    public class DefaultPlayerMovement : PlayerMovement
    {
        protected override void Update()
        {
            Vector3 input = new Vector3(MovementInput.x, MovementInput.y, 0.0f);
            CurrentVelocity = Vector3.ClampMagnitude(input * MovementSpeed, MaxMovementSpeed);
            transform.position += CurrentVelocity * Time.deltaTime;
        }
    }
}
