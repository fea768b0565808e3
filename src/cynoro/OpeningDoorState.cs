/*
 * Transitional opening state: it sets only IsOpening among the four animator flags and leaves the
 * collider as the previous state left it.
 */
using UnityEngine;

namespace cynoro
{
    public class OpeningDoorState : DoorState
    {
        public override Type StateType => Type.OPENING;

        public OpeningDoorState(Animator doorAnimator, BoxCollider2D collider) : base(doorAnimator, collider)
        {
        }

        public override void execute()
        {
            DoorAnimator.SetBool("IsOpening", true);
            DoorAnimator.SetBool("IsOpened", false);
            DoorAnimator.SetBool("IsClosing", false);
            DoorAnimator.SetBool("IsClosed", false);
        }
    }
}
