/*
 * Steps the Origin controller's pawn toward Target with one move call per execute, comparing their
 * to2DXY positions, and resets the controller and finishes once the pawn is inside
 * AcceptanceRadius.
 */
using framework.utilities.extensions;
using UnityEngine;
using framework.gameframework.actors.controllers;

namespace cynoro
{
    public class MoveActorTo : ScriptedEvent
    {
        [SerializeField]
        [Tooltip("The object that will be moving")]
        private Controller Origin;

        [SerializeField]
        [Tooltip("The target we will move towards")]
        private PointOfInterest Target;
        [SerializeField]
        [Tooltip("Acceptance radius when we reached the target")]
        private float AcceptanceRadius;

        public override void execute()
        {
            if (IsFinished)
                return;

            var pawn_pos = Origin.OwningPawn.transform.position.to2DXY();
            var target_pos = Target.transform.position.to2DXY();

            // Movement continues while the distance is greater than the radius, so a radius of 0
            // needs the positions to match exactly. Example: pawn (0,0), target (3,4), radius 1:
            // distance 5, so move gets (0.6,0.8).
            if (Vector2.Distance(pawn_pos, target_pos) > AcceptanceRadius)
            {
                var dir = (target_pos - pawn_pos).normalized;

                Origin.move(dir);
            }
            else
            {
                Origin.reset();
                finishEvent();
            }
        }

        protected override void onStart()
        {

        }
    }
}
