/*
 * Door state for a closing door. execute sets IsClosing as the only true flag of the four animator
 * flags and leaves the collider as the previous state left it.
 */
using UnityEngine;

namespace cynoro
{
    public class ClosingDoorState : DoorState
    {
        public override Type StateType => Type.CLOSING;

        public ClosingDoorState(Animator doorAnimator, BoxCollider2D collider) : base(doorAnimator, collider)
        {
        }

        public override void execute()
        {
            DoorAnimator.SetBool("IsOpening", false);
            DoorAnimator.SetBool("IsOpened", false);
            DoorAnimator.SetBool("IsClosing", true);
            DoorAnimator.SetBool("IsClosed", false);
        }
    }
}
