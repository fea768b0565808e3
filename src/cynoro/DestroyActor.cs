/*
 * Removes an actor in one call: it destroys the pawn owned by the Origin controller, then the
 * controller's own object, then finishes.
 */
using UnityEngine;
using framework.gameframework.actors.controllers;
namespace cynoro
{
    public class DestroyActor : ScriptedEvent
    {
        [SerializeField]
        [Tooltip("The object that will be moving")]
        private Controller Origin;

        public override void execute()
        {
            if (IsFinished)
                return;

            Destroy(Origin.OwningPawn.gameObject);
            Destroy(Origin.gameObject);

            finishEvent();
        }

        protected override void onStart()
        { }
    }
}
