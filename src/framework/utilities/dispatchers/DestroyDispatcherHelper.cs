/*
 * Extension methods that attach a callback to a GameObject's destroy event, adding a
 * DestroyDispatcher the first time one is needed.
 */
using System;
using UnityEngine;

namespace framework.utilities.dispatchers
{
    public static class DestroyDispatcherHelper
    {
        
        public static void subscribeToDestroyDispatcher(this GameObject obj, Action<GameObject> callback)
        {
            var dispatcher = obj.GetComponent<DestroyDispatcher>();
            if (dispatcher == null)
                dispatcher = obj.AddComponent<DestroyDispatcher>();

            // Subscribing the same callback twice adds it twice, so it then runs twice.
            dispatcher.OnObjectDestroyed += callback;
        }

        public static void unsubscribeFromDestroyDispatcher(this GameObject obj, Action<GameObject> callback)
        {
            var dispatcher = obj.GetComponent<DestroyDispatcher>();
            dispatcher.OnObjectDestroyed -= callback;
        }
    }
}
