using framework.utilities;
using System;
using UnityEngine;

namespace framework.gameframework
{
    /// <summary>
    /// Simple wrapper around GameModeBase.
    /// </summary>
    public class GameModeController : MonoBehaviour
    {
        [SerializeField] private GameModeBase GameMode;
        private GameModeBase game_mode = null;

        /// <summary>
        /// A game mode passed to create() takes priority and is written back to the serialized
        /// field. Otherwise the inspector value is used. One of the two must be set.
        /// </summary>
        protected void Start()
        {
            if( game_mode == null ) game_mode = GameMode;
            else GameMode = game_mode;

            game_mode.startPlay();
        }

        /// <summary>
        /// Gets gamemode object
        /// </summary>
        /// <returns>GameModeBase</returns>
        public GameModeBase getGameMode() => game_mode;

        /// <summary>
        /// Creates instance of GameModeController and attaches it to the new GameObject
        /// </summary>
        /// <param name="gameMode">Instance of GameModeBase object</param>
        /// <returns>GameModeController</returns>
        public static GameModeController create( GameModeBase gameMode )
        {
            // An existing controller is returned unchanged and the gameMode argument is ignored
            // for it.
            var _controller = FindObjectOfType<GameModeController>();
            if( _controller != null ) return _controller;

            // GameModeHandle is attached so that GamePlayStatics.get<GameModeBase>() can reach
            // this controller.
            _controller = framework.utilities.patterns.factories.ObjectFactory.create<GameModeController>( "game_mode_controller", new Type[] { typeof( GameModeHandle ) } );
            _controller.game_mode = gameMode;

            Debug.Log( string.Format( "{0} is initialized", _controller.GetType().Name ) );
            return _controller;
        }
    }

    /// <summary>
    /// The whole idea is get automatic reference for the game mode that we are currently playing.
    /// </summary>
    public class GameModeHandle : InstanceHandle<GameModeBase>
    {
        protected override GameModeBase getHandle()
        {
            // Uses whichever controller is found first. Returns null when the scene has none.
            var _controller = GameObject.FindObjectOfType<GameModeController>();
            if( _controller == null ) return null;

            return _controller.getGameMode();
        }
    }

}
