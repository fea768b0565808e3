/*
 * Turns on the BoxCollider2D on the pawn owned by Origin and finishes in the same call, so the
 * step ends on its first execute.
 */
using UnityEngine;

namespace cynoro
{
    public class EnableCollision : ScriptedEvent
    {
        [SerializeField]
        [Tooltip("The object that will be moving")]
        private framework.gameframework.actors.controllers.Controller Origin;

        public override void execute()
        {
            if (IsFinished)
                return;

            BoxCollider2D collider = (BoxCollider2D)Origin.OwningPawn.GetComponent(typeof(BoxCollider2D));
            collider.enabled = true;

            finishEvent();
        }

        protected override void onStart()
        {

        }
    }
}
