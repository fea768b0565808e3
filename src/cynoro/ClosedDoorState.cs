/*
 * Door state for a fully closed door. execute sets IsClosed as the only true flag of the four
 * animator flags and enables the collider, so it takes part in physics again.
 */
using UnityEngine;

namespace cynoro
{
    public class ClosedDoorState : DoorState
    {
        public override Type StateType => Type.CLOSE;

        public ClosedDoorState(Animator doorAnimator, BoxCollider2D collider) : base(doorAnimator, collider)
        {
        }

        public override void execute()
        {
            DoorAnimator.SetBool("IsOpening", false);
            DoorAnimator.SetBool("IsOpened", false);
            DoorAnimator.SetBool("IsClosing", false);
            DoorAnimator.SetBool("IsClosed", true);
            DoorCollider.enabled = true;
        }
    }
}
