/*
 * Registers the host game object with the EventBus, retrying every frame until registration stops
 * failing, and then removes the component. EventLayerRegistrar makes the actual calls through
 * GamePlayStatics.
 */
using System.Collections;
using UnityEngine;
using framework.gameframework;
using framework.core.layers;
using framework.utilities;
using framework.utilities.dispatchers;

#nullable enable
namespace framework.events.layers
{
    [RequireComponent(typeof(DestroyDispatcher))]
    public class EventLayerRegister : MonoBehaviour
    {
        private void Start()
        {
            StartCoroutine(register());
        }

        private IEnumerator register()
        {
            if (EventLayerRegistrar.register(gameObject) == RegisterResult.FAILED)
            {
                yield return new WaitForEndOfFrame();
                // A fresh coroutine does the retry, so a bus that appears later still receives the
                // object.
                StartCoroutine(register());
                yield break;
            }
            
            Destroy(this);
        }
    }
    
    public static class EventLayerRegistrar
    {
        public static RegisterResult register(GameObject obj)
        {
            // With no bus available this returns FAILED, which drives the retry above; unregister
            // and isRegistered need a bus to exist.
            return GamePlayStatics.get<EventBus>()?.subscribe(obj) ?? RegisterResult.FAILED;
        }
        
        public static bool unregister(GameObject obj)
        {
            return GamePlayStatics.get<EventBus>().unsubscribe(obj);
        }
        
        public static bool isRegistered(GameObject obj)
        {
            return GamePlayStatics.get<EventBus>().isSubscribed(obj);
        }
    }
}
