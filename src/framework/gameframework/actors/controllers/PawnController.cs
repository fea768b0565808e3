/*
 * Controller that owns one pawn at a time and announces possession and release through its two
 * events; once started it also follows the game mode's PawnChanged by possessing the new pawn.
 */
using UnityEngine;

namespace framework.gameframework.actors.controllers
{
    public abstract class PawnController : Controller
    {
        public delegate void CharacterControllerEvent( PawnController PawnController );
        public CharacterControllerEvent OnPawnPossessed = null;
        public CharacterControllerEvent OnPawnUnPossessed = null;

        private Pawn owning_pawn = null;

        public override Pawn OwningPawn { get => owning_pawn; }

        public abstract Vector3 Direction { get; }
        public abstract Vector3 Velocity { get; }
        public abstract float MovementSpeed { get; }

        public abstract float MaxMovementSpeed { get; }

        #region Main

        protected override void Start()
        {
            base.Start();
            // A game mode must be found by this point, since GameMode is dereferenced.
            GameMode.PawnChanged += onPawnChanged;
        }

        protected virtual void OnDestroy()
        {
            // The game mode may outlive this controller, so it must stop calling it.
            if( GameMode != null ) GameMode.PawnChanged -= onPawnChanged;
        }
        #endregion

        public void possess(Pawn newPawn)
        {
            // Stops re-entry: when the game mode echoes a change back through PawnChanged, the
            // pawn is already owned, and after unpossess the echoed possess(null) finds
            // owning_pawn already null.
            if( owning_pawn == newPawn ) return;
            
            owning_pawn = newPawn;
            owning_pawn.OwningController = this;
            OnPawnPossessed?.Invoke( this );
        }

        public void unpossess()
        {
            owning_pawn = null;
            OnPawnUnPossessed?.Invoke( this );
        }

        private void onPawnChanged(Pawn previousPawn, Pawn newPawn)
        {
            possess( newPawn );
        }
    }
}
