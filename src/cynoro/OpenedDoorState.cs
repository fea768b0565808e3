/*
 * Resting open state: only IsOpened is set among the four animator flags, and the collider is
 * disabled so the door leaf stops blocking while open.
 */
using UnityEngine;

namespace cynoro
{
    public class OpenedDoorState : DoorState
    {
        public override Type StateType => Type.OPEN;

        public OpenedDoorState(Animator doorAnimator, BoxCollider2D collider) : base(doorAnimator, collider)
        {
        }

        public override void execute()
        {
            DoorAnimator.SetBool("IsOpening", false);
            DoorAnimator.SetBool("IsOpened", true);
            DoorAnimator.SetBool("IsClosing", false);
            DoorAnimator.SetBool("IsClosed", false);
            DoorCollider.enabled = false;
        }
    }
}
