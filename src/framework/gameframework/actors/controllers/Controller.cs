/*
 * Abstract base for objects that drive a pawn: subclasses supply OwningPawn, move and reset, and
 * may override the empty Unity message methods, calling base; the game mode is looked up lazily
 * and cached.
 */
using framework.components;
using UnityEngine;

namespace framework.gameframework.actors.controllers
{
    public abstract class Controller : BaseMonoBehaviour
    {
        //Cached reference to our game mode;
        private GameModeBase game_mode = null;

        public abstract Pawn OwningPawn { get; }

        /// <summary>
        /// Responsible for movement of our owning pawn
        /// </summary>
        public abstract void move(Vector2 movement);

        /// <summary>
        /// Resets our controller (if needed)
        /// </summary>
        public abstract void reset();

        #region Main

        protected virtual void Awake()
        {

        }

        protected virtual void Start()
        {

        }

        protected virtual void Update()
        {

        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void FixedUpdate()
        {

        }
        #endregion

        #region Properties

        public GameModeBase GameMode
        {
            get
            {
                if( game_mode == null )
                {
                    // Resolved through the scene's handles on first use; if the lookup gives null,
                    // it is tried again on the next access.
                    game_mode = GamePlayStatics.get<GameModeBase>();
                }
                return game_mode;
            }
        }
        #endregion
    }
}
