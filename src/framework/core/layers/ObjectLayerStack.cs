using framework.utilities.dispatchers;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace framework.core.layers
{
    /// <summary>
    /// A stack of <c>ObjectLayer</c>
    /// </summary>
    public class ObjectLayerStack : LayerStack {

        /// <summary>
        /// The bool returned by handlers is ignored by both registerObject and unregisterObject.
        /// </summary>
        public delegate bool LayerStackRegisterEvent(Layer layer, GameObject obj);

        public LayerStackRegisterEvent OnObjectRegistered;
        public LayerStackRegisterEvent OnObjectUnregistered;

        /// <summary>
        /// Construcor for <c>ObjectLayerStack</c>
        /// </summary>
        /// <param name="layers"></param>
        public ObjectLayerStack(LayerMask layers) : base (layers) {

            // Root objects are gathered once, from the active scene only. Each ObjectLayer then
            // keeps the roots on its own layer.
            List<GameObject> root_gameObjects = new List<GameObject>(SceneManager.GetActiveScene().GetRootGameObjects());

            // One ObjectLayer per set bit. For example, mask 0b1001 checks layers 0 and 3. Layers
            // without a name are skipped.
            for (int i = 0; i < MAX_LAYERMASK; ++i) {
                //Reserve a layer for every layer, that is not empty
                if((layers & (1 << i)) != 0) {
                    if(LayerMask.LayerToName(i) != string.Empty) {
                        //Only add an ObjectLayer to real layers, not empty layers!
                        pushBack(createLayer(i, root_gameObjects.ToArray()));
                    }
                }
            }
        }

        /// <summary>
        /// Makes the layer for one layer index; EventLayerStack makes EventLayers.
        /// </summary>
        protected virtual ObjectLayer createLayer(int layer, GameObject[] gameObjects) {
            return new ObjectLayer(layer, gameObjects);
        }

        /// <summary>
        /// This functions takes a <c>GameObject</c> and registers it to the right <c>Layer</c> in the <c>LayerStack</c>.
        /// The registration is automatic, so you don't need to care in which layer your <c>GameObject</c> does belong to.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public RegisterResult registerObject(GameObject obj) {
            // Precondition: obj's layer must be one of the stack's layers. Otherwise foundLayer is
            // null and the registerObject call below fails on it.
            Predicate<Layer> filter = (layer) => {
                return layer != null ? layer.Value == obj.layer : false;
            };

            //Get objectLayer by name
            ObjectLayer foundLayer = Array.Find(Layers, filter) as ObjectLayer;

            // Fires before registration, whatever the result, including for an object that turns
            // out already registered.
            if (OnObjectRegistered != null){
                OnObjectRegistered.Invoke(foundLayer, obj);
            }

            //Register object to layer
            return foundLayer.registerObject(obj); 
        }

        /// <summary>
        /// This functions takes a <c>GameObject</c> and unregisters it from the right <c>Layer</c> in the <c>LayerStack</c>.
        /// The unregistration is automatic, so you don't need to care in which layer your <c>GameObject</c> does belong to.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool unregisterObject(GameObject obj) {
            Predicate<Layer> filter = (layer) => {
                return layer != null ? layer.Value == obj.layer : false;
            };

            //Get objectLayer by name
            ObjectLayer foundLayer = Array.Find(Layers, filter) as ObjectLayer;

            // Also fires before unregistration, whatever the result. The same layer precondition
            // applies.
            if(OnObjectUnregistered != null) {
                OnObjectUnregistered.Invoke(foundLayer, obj);
            }

            //Unregister object from layer
            return foundLayer.unregisterObject(obj); 
        }

        /// <summary>
        /// This function checks if the given <c>GameObject</c> is registered, regardless of in which layer it is registered.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool isRegistered(GameObject obj) {
            // Checks every ObjectLayer without stopping early. True if any tree on any layer
            // contains obj.
            bool retVal = false;

            foreach (Layer layer in Layers) {

                ObjectLayer objectLayer = layer as ObjectLayer;

                if (objectLayer != null) {
                    retVal |= Array.Find(objectLayer.Nodes, (n) => { return n.find(obj) != null; }) != null;
                }
            }

            return retVal;
        }
    }
}
