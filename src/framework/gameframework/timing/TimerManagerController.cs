using framework.utilities;
using System;
using UnityEngine;

namespace framework.gameframework.timing
{
    public class TimerManagerController : MonoBehaviour
    {
        private TimerManager timer_manager = null;

        /// <summary>
        /// A manager is only created here if create() has not assigned one already.
        /// </summary>
        protected void Start()
        {
            if (timer_manager == null) timer_manager = new TimerManager();
        }

        protected void Update()
        {
            // Time.deltaTime is scaled, so timers stop advancing while Time.timeScale is 0.
            timer_manager.update( Time.deltaTime );
        }

        /// <summary>
        /// Gets instance of our timer manager
        /// </summary>
        /// <returns>instance of TimerManager</returns>
        public TimerManager getTimerManager() => timer_manager;

        /// <summary>
        /// Gets instance of TimerManagerController.
        /// Searches for our TimerManagerController (TimerManagerController.cs)
        /// If it is not found, than new TimerManagerController is instantiated and attached to GameObject
        /// </summary>
        /// <returns>New or existing instance of TimerManagerController</returns>
        public static TimerManagerController create()
        {
            // Returns any existing controller, so repeated calls never add a second one.
            var _timer_manager_controller = FindObjectOfType<TimerManagerController>();

            if( _timer_manager_controller != null )
            {
                return _timer_manager_controller;
            }

            // TimerManagerHandle is attached so GamePlayStatics.get<TimerManager>() can find this
            // manager.
            _timer_manager_controller = framework.utilities.patterns.factories.ObjectFactory.create<TimerManagerController>(
                "timer_manager_controller", 
                new Type[] {
                    typeof(TimerManagerHandle)
                }
            );

            _timer_manager_controller.timer_manager = new TimerManager();
            return _timer_manager_controller;
        }
    }

    public class TimerManagerHandle : InstanceHandle<TimerManager>
    {
        protected override TimerManager getHandle()
        {
            // Returns null when no controller is in the scene.
            var _controller = GameObject.FindObjectOfType<TimerManagerController>();
            if( _controller == null ) return null;

            return _controller.getTimerManager();
        }
    }
}
