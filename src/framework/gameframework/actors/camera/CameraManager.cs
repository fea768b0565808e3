/*
 * Tracks every BaseCamera in the scene by instance ID. The manager loads all cameras, inactive
 * ones included, when it is constructed, and drops each camera when its game object is destroyed,
 * raising CameraAdded and CameraRemoved as the set changes. CameraManagerController keeps one
 * manager on a scene object, and CameraManagerHandle finds it for InstanceHandle lookups.
 */
#nullable enable
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using framework.utilities;
using framework.utilities.patterns.factories;
using framework.utilities.dispatchers;

namespace framework.gameframework.actors.camera
{
    public class CameraManager : IEnumerable
    {
        public delegate void CameraManagerEvent(BaseCamera camera);
        public CameraManagerEvent CameraAdded;
        public CameraManagerEvent CameraRemoved;
        
        /// <summary>
        /// All cameras in the level indexed by ther unique ID
        /// </summary>
        private Dictionary<int, BaseCamera> cameras;

        public Camera? ActiveCamera
        {
            get
            {
                // Returns the Camera of the first stored entry that is active and enabled, in
                // dictionary enumeration order, or null when there is none.
                foreach (var camera in cameras)
                {
                    if (camera.Value.isActiveAndEnabled)
                    {
                        return camera.Value.camera;
                    }
                }

                return null;
            }
        }

        public CameraManager()
        {
            Debug.Log($"{GetType().Name} created!");
            
            /// Init variables
            cameras = new Dictionary<int, BaseCamera>();
            
            // Get and store all the camera objects in the current scene
            loadAllCamerasInScene();
        }
        
        /// <summary>
        /// Adds a camera to the camera manager.
        /// </summary>
        /// <param name="camera"></param>
        public void add(BaseCamera camera)
        {
            // Adding the same camera again is ignored, so it is subscribed and announced only
            // once.
            if (cameras.ContainsKey(camera.GetInstanceID()))
            {
                return;
            }
            
            // Destroying the camera's object later calls onDestroy, which removes the camera from
            // the dictionary.
            camera.gameObject.subscribeToDestroyDispatcher(onDestroy);
            cameras.Add(camera.GetInstanceID(), camera);
            CameraAdded?.Invoke(camera);
        }

        private void loadAllCamerasInScene()
        {
            // Passing true includes inactive cameras, so disabled ones are tracked from the start.
            BaseCamera[] sceneCameras = UnityEngine.Object.FindObjectsOfType<BaseCamera>(true);
            
            if (sceneCameras.Length == 0)
            {
                return;
            }

            foreach (BaseCamera camera in sceneCameras)
            {
                add(camera);
            }
        }

        private void onDestroy(GameObject gameObject)
        {
            var camera = gameObject.GetComponent<BaseCamera>();

            if (camera == null)
            {
                return;
            }
            
            // The handler is detached and the entry removed before listeners hear of the removal.
            gameObject.unsubscribeFromDestroyDispatcher(onDestroy);
            cameras.Remove(camera.GetInstanceID());
            CameraRemoved?.Invoke(camera);
        }
        
        public IEnumerator GetEnumerator()
        {
            // Enumerates a snapshot array, so cameras added or removed during a loop do not change
            // that loop.
            return new Enumerator<BaseCamera>(cameras.Values.ToArray());
        }
    }
    
    public class CameraManagerController : MonoBehaviour
    {
        private CameraManager camera_manager;
        
        protected void Start()
        {
            // Builds a manager only for controllers not made through create, since create assigns
            // one itself.
            if (camera_manager == null)
            {
                camera_manager = new CameraManager();
            }
        }

        public CameraManager getCameraManager()
        {
            return camera_manager;
        }

        public static CameraManagerController create()
        {
            var controller = FindObjectOfType<CameraManagerController>();

            if (controller != null)
            {
                return controller;
            }
            
            controller = ObjectFactory.create<CameraManagerController>("camera_manager_controller", typeof(CameraManagerHandle));
            controller.camera_manager = new CameraManager();
            
            return controller;
        }
    }

    public class CameraManagerHandle : InstanceHandle<CameraManager>
    {
        protected override CameraManager? getHandle()
        {
            // Uses the first controller found in the scene; null means none exists.
            var controller = FindObjectOfType<CameraManagerController>();
            
            if (controller == null)
            {
                return null;
            }
            
            return controller.getCameraManager();
        }
    }
}
