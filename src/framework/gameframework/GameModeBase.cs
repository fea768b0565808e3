/*
 * Sets up a play session from four templates. startPlay replaces any unset template with a
 * factory-made default, quits the application if one is still missing, and otherwise hands play to
 * the shared coroutine host. After the end of the frame, play spawns the camera, then the player
 * controller and its pawn, then the HUD, and finally calls hasBegunPlay. The mode follows the
 * controller's possession events to keep its pawn field current, and republishes changes through
 * PawnChanged, which the controller in turn listens to.
 */
using framework.utilities;
using System.Collections;
using framework.core;
using framework.ui.hud;
using framework.gameframework.actors;
using framework.gameframework.actors.camera;
using framework.utilities.patterns.factories;
using framework.gameframework.actors.controllers;
using UnityEngine;
using System.Linq;
using UnityEngine.SceneManagement;
using System;


namespace framework.gameframework
{
    /// <summary>
    /// Class that describes rule of our game.
    /// </summary>
    [Serializable]public abstract class GameModeBase : ScriptableObject
    {
        public delegate void GameModePawnEvent( Pawn oldPawn, Pawn newPawn );
        public delegate void GameModePlayerControllerEvent( PawnController playerController );

        /// <summary>
        /// Raised with the old and new pawn whenever the tracked pawn changes; on unpossession the
        /// new pawn is null.
        /// </summary>
        public GameModePawnEvent PawnChanged;
        public GameModePlayerControllerEvent PlayerControllerSet;

        [SerializeField, Tooltip("Camera that will be spawned into the scene")] private BaseCamera CameraTemplate = null;
        [SerializeField, Tooltip("Pawn that will be spawned into the scene")] private Pawn PawnTemplate = null;
        [SerializeField, Tooltip("Player controller that will be spawned into the scene")] private PawnController ControllerTemplate = null;
        [SerializeField, Tooltip("HUD that will be spawned into the scene")] private Viewport HUDTemplate = null;

        /// <summary>
        /// Set by spawnPlayer, then kept in step with the controller's possession events; null
        /// until play runs.
        /// </summary>
        private Pawn pawn = null;
        private PawnController pawn_controller = null;

        private Viewport viewport = null;

        #region Properties
        public Pawn Pawn { get => pawn; }
        public PawnController PawnController { get => pawn_controller; }

        public Viewport Viewport { get => viewport; }
        #endregion

        protected virtual void Start()
        {
            Debug.Log( string.Format( "{0} created!", GetType().Name ) );
        }

        protected virtual void OnDestroy()
        {

        }

        public bool startPlay()
        {
            #region Template checkers (I know it's tedious)
            if( CameraTemplate == null )
            {
                Debug.LogWarning( "No camera template was set, creating default.", this );
                CameraTemplate = ObjectFactory.create<StaticCamera>( "default_camera" );
            }

            if( PawnTemplate == null )
            {
                Debug.LogWarning( "No pawn template was set, creating default.", this );
                PawnTemplate = ObjectFactory.create<DefaultPawn>( "default_pawn" );
            }

            if( ControllerTemplate == null )
            {
                Debug.LogWarning( "No player template was set, creating default.", this );
                ControllerTemplate = ObjectFactory.create<DefaultPawnController>( "default_pawn_controller" );
            }

            if( HUDTemplate == null )
            {
                Debug.LogWarning( "No HUD template was set, creating default.", this );
                HUDTemplate = ObjectFactory.create<Viewport>( "default_viewport" );
            }

            // Reached only if the factory could not supply a default for some template; the
            // session ends instead of spawning with a gap.
            if( CameraTemplate == null || PawnTemplate == null || ControllerTemplate == null || HUDTemplate == null )
            {
                Debug.LogError( "We cannot proceed when game essentials are not specified, game will quit." );
                ApplicationStatus.forceQuit();
                return false;
            }
            #endregion

            // Spawning is deferred, so startPlay returns true before anything exists; Pawn,
            // PawnController and Viewport stay null until the end of the frame.
            GamePlayStatics.startCoroutine( scheduleStartPlay() );
            return true;
        }

        /// <summary>
        /// Needs play to have run, since it dereferences the pawn and controller; it moves the pawn
        /// to the player start's pose, then calls the controller's reset.
        /// </summary>
        public void respawnPlayer()
        {
            var _player_start = getPlayerStart();
            Pawn.transform.SetPositionAndRotation( _player_start.transform.position, _player_start.transform.rotation );
            pawn_controller.reset();
        }

        #region Optional overrides
        /// <summary>
        /// Called last in play, after camera, player and HUD have been spawned.
        /// </summary>
        protected virtual void hasBegunPlay()
        {

        }
        #endregion

        private void spawnCamera()
        {
            Instantiate( CameraTemplate );
        }

        private void spawnPlayer()
        {
            var player_start = getPlayerStart();

            //Spawn our player controller
            pawn_controller = Instantiate( ControllerTemplate, Vector3.zero, Quaternion.identity );
            pawn_controller.gameObject.tag = Tags.PLAYER_TAG;
            // Handlers are attached before possess below, so the first possession already reaches
            // onPawnPossessed.
            pawn_controller.OnPawnPossessed += onPawnPossessed;
            pawn_controller.OnPawnUnPossessed += onPawnUnPossessed;
            // Listeners receive the controller before any pawn is spawned or possessed.
            PlayerControllerSet?.Invoke( pawn_controller );

            //And our pawn
            pawn = Instantiate( PawnTemplate, player_start.transform.position, player_start.transform.rotation );
            pawn.gameObject.tag = Tags.PLAYER_TAG;
            // Because pawn was assigned first, onPawnPossessed finds the same pawn and raises no
            // PawnChanged for this initial spawn.
            pawn_controller.possess( pawn ); //And "possess" our pawn
        }

        private void spawnHUD()
        {
            viewport = Instantiate( HUDTemplate );
        }

        /// <summary>
        /// With no PlayerStart in the scene it creates one through the factory; with several it
        /// warns and takes the first array entry.
        /// </summary>
        private PlayerStart getPlayerStart()
        {
            PlayerStart[] _player_starts = FindObjectsOfType<PlayerStart>();

            if( _player_starts.Length == 0 )
            {
                Debug.LogWarning( "No Player Start was found, creating default." );
                return ObjectFactory.create<PlayerStart>( "player_start" );
            }
            if( _player_starts.Length > 1 )
            {
                Debug.LogWarning( string.Format( "Multiple Player Starts found for this scene ( {0} ), picking the first one.", SceneManager.GetActiveScene().name ) );
            }
            return _player_starts.First();
        }

        private void onPawnPossessed(PawnController controller)
        {
            // Raises PawnChanged only on a real change; the controller's handler then calls
            // possess with the pawn it already owns, which returns at once, so the events do not
            // loop.
            if( controller.OwningPawn != pawn )
            {
                PawnChanged?.Invoke( pawn, controller.OwningPawn );
                pawn = controller.OwningPawn;
            }
        }

        private void onPawnUnPossessed(PawnController controller)
        {
            // Skipped when no pawn is tracked, so repeated unpossession raises the event once.
            if( pawn != null )
            {
                PawnChanged?.Invoke( pawn, null );
                pawn = null;
            }
        }

        // Play Pipeline
        private void play()
        {
            // The order sets hasBegunPlay after all three spawns, and the player before the HUD.
            spawnCamera();
            spawnPlayer();
            spawnHUD();
            hasBegunPlay();
        }

        // "finalizing" our beggining play
        private IEnumerator scheduleStartPlay()
        {
            yield return new WaitForEndOfFrame();
            play();
        }

    }
}
