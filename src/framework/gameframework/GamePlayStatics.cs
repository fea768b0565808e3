using framework.utilities;
using framework.utilities.patterns.factories;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


namespace framework.gameframework
{
    /// <summary>
    /// All coroutines run on one lazily created CoroutineController object. Stopping only affects
    /// routines started through this class.
    /// </summary>
    public static class GamePlayStatics
    {
        #region Coroutines
        
        private static CoroutineController coroutine_controller = null;

        /// <summary>
        /// Stops all coroutines managed by class
        /// </summary>
        public static void stopAllCoroutines()
        {
            // Every entry point creates the host on first use, so even a stop call before any
            // start creates it.
            if( coroutine_controller == null ) coroutine_controller = ObjectFactory.create<CoroutineController>( "coroutine_controller" );

            coroutine_controller.StopAllCoroutines();
        }

        /// <summary>
        /// Stops coroutine provided by routine parameter
        /// </summary>
        /// <param name="routine">routine to stop</param>
        public static void stopCoroutine( IEnumerator routine )
        {
            if( coroutine_controller == null ) coroutine_controller = ObjectFactory.create<CoroutineController>( "coroutine_controller" );

            coroutine_controller.StopCoroutine( routine );
        }

        /// <summary>
        /// Stops coroutine provided as parameter
        /// </summary>
        /// <param name="routine">routine to stop</param>
        public static void stopCoroutine( Coroutine routine )
        {
            if( coroutine_controller == null ) coroutine_controller = ObjectFactory.create<CoroutineController>( "coroutine_controller" );

            coroutine_controller.StopCoroutine( routine );
        }

        /// <summary>
        /// Stops coroutine provided as parameter
        /// </summary>
        /// <param name="methodName"></param>
        public static void stopCoroutine( string methodName )
        {
            if( coroutine_controller == null ) coroutine_controller = ObjectFactory.create<CoroutineController>( "coroutine_controller" );

            // String names are looked up on the CoroutineController component itself, not on the
            // caller, so the method must exist there.
            coroutine_controller.StopCoroutine( methodName );
        }

        /// <summary>
        /// Starts a coroutine. 
        /// the method name is a string and needs to match.
        /// </summary>
        /// <param name="methodName">The method name to start as a coroutine.</param>
        public static Coroutine startCoroutine( string methodName )
        {
            if( coroutine_controller == null ) coroutine_controller = ObjectFactory.create<CoroutineController>( "coroutine_controller" );

            return coroutine_controller.StartCoroutine( methodName );
        }

        /// <summary>
        /// Starts a coroutine. 
        /// the method name is a string and needs to match.
        /// 2nd parameter is an optional single argument of any type to pass to the coroutine.
        /// The coroutine can only take 0 arguments or 1.. if you need to pass more, use an object array
        /// </summary>
        /// <param name="methodName">The method name to start as a coroutine.</param>
        /// <param name="value">The optional argument to pass to the method. The coroutine can only take 0 arguments or 1, so if you need to pass more than 1 value in, use an array or class as the parameter.</param>
        public static Coroutine startCoroutine( string methodName, object value = null )
        {
            if( coroutine_controller == null ) coroutine_controller = ObjectFactory.create<CoroutineController>( "coroutine_controller" );

            return coroutine_controller.StartCoroutine( methodName, value );
        }

        /// <summary>
        /// Starts the coroutine.
        /// </summary>
        /// <param name="routine">Routine.</param>
        /// <returns>Coroutine</returns>
        public static Coroutine startCoroutine( IEnumerator routine )
        {
            if( coroutine_controller == null ) coroutine_controller = ObjectFactory.create<CoroutineController>( "coroutine_controller" );

            return coroutine_controller.StartCoroutine( routine );
        }
        #endregion

        #region Objects

        /// <summary>
        /// Rescans every loaded scene on each access, with no caching. Each get&lt;T&gt;() call
        /// pays the full hierarchy walk.
        /// </summary>
        public static List<IHandle> Handles => findAllHandles();

        /// <summary>
        /// Gets reference to our object based on the type provided as a type parameter.
        /// </summary>
        /// <typeparam name="T">Class type that is a derived from MonoBehaviour that has attached InstanceHandle handler</typeparam>
        /// <returns>instance of T or null</returns>
        public static T get<T>() where T : class
        {
            // The match is exact type equality, not assignability. Asking for a base or derived
            // type of a handle's ValueType finds nothing.
            var _handle = Handles.Find((IHandle h) => { return h.ValueType == typeof( T ); });
            // The 'as' cast yields null when the stored value is not a T.
            if (_handle != null) return _handle.Value as T;
            return default;
        }

        /// <summary>
        /// Finds all handle registered by a game objects in a game
        /// </summary>
        /// <returns>list containing a list of registered handle</returns>
        private static List<IHandle> findAllHandles()
        {
            // Only the first handle of each concrete component type is kept. Later ones, in the
            // same or later scenes, are dropped.
            HashSet<Type> all_types = new HashSet<Type>();
            List<IHandle> handles = new List<IHandle>();

            // Scene index order decides which duplicate wins.
            for( int i = 0; i < SceneManager.sceneCount; i++ )
            {
                Scene scene = SceneManager.GetSceneAt( i );
                foreach( var go in scene.GetRootGameObjects() )
                {
                    var _root_comps = go.GetComponents<IHandle>();
                    if (_root_comps.Length > 0)
                    {
                        foreach( var comp in _root_comps )
                        {
                            if(!all_types.Contains(comp.GetType() ) )
                            {
                                all_types.Add( comp.GetType() );
                                handles.Add( comp );
                            }
                        }
                    }

                    // This includes inactive objects and the root itself. The root's handles come
                    // back here a second time and are skipped by the type set.
                    var _comps = go.GetComponentsInChildren<IHandle>( true );
                    if (_comps.Length > 0)
                    {
                        foreach( var comp in _comps )
                        {
                            if (!all_types.Contains(comp.GetType()))
                            {
                                all_types.Add( comp.GetType() );
                                handles.Add( comp );
                            }
                        }
                    }
                }
            }

            return handles;
        }
        #endregion
    }
}
