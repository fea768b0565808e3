using framework.utilities;
using framework.utilities.dispatchers;
using framework.core.layers.helpers;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace framework.core.layers
{
    /// <summary>
    /// ALREADY_REGISTERED is kept apart from FAILED so callers can tell a repeated call from an
    /// actual failure.
    /// </summary>
    public enum RegisterResult
    {
        SUCCESS, FAILED, ALREADY_REGISTERED
    }

    /// <summary>
    /// Represents a group of <c>GameObject</c> in a <c>World</c>.
    /// It has functions to register and unregister <c>GameObject</c>.
    /// </summary>
    public class ObjectLayer : Layer{
        /// <summary>
        /// One tree per root GameObject on this layer. Descendants live inside those trees, not in
        /// this list.
        /// </summary>
        List<ObjectNode> root_nodes;

        /// <summary>
        /// Maintains every tree structure on this layer
        /// </summary>
        public ObjectNode[] Nodes { get { if (root_nodes == null) { root_nodes = new List<ObjectNode>(); }  return root_nodes.ToArray();  } }

        /// <summary>
        /// Constructor for <c>ObjectLayer</c>.
        /// </summary>
        /// <param name="layer"></param>
        /// <param name="gameObjects"></param>
        public ObjectLayer(int layer, GameObject[] gameObjects) : base(layer) {
            root_nodes = new List<ObjectNode>();

            foreach (GameObject go in gameObjects) {
                // Only scene roots become trees. Their children are added through the ObjectNode
                // constructor.
                if (go.transform.parent != null) {
                    //Its not a root node
                    continue;
                }

                // Only roots whose layer equals exactly this layer's Value are taken.
                if (go.layer != Value) {
                    //this is not to this layer
                    continue;
                }

                registerObject(go);
            }
        }
        
        /// <summary>
        /// Registers a object and adds it into <c>Nodes</c> construct 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public RegisterResult registerObject(GameObject obj) {
            bool retVal = true;

            // The check searches every tree, so an object already wrapped as a descendant also
            // counts as registered.
            if (root_nodes.Find(n => n.find(obj) != null) != null) {
                Debug.LogWarning(string.Format("Object already registered: {0}", obj.name), obj);
                return RegisterResult.ALREADY_REGISTERED;
            }

            //Register the root nodes
            if (obj.transform.parent == null) {
                // Subscribes the object and all its current children, so destroying any of them
                // routes back into unregisterObject.
                subscribeDestroyDispatcher(obj);
                root_nodes.Add(createNode(null, obj.transform));
                // The tree is added before onRegister runs. On FAILED it stays in root_nodes.
                if (!this.onRegister(obj)) {
                    return RegisterResult.FAILED;
                } else {
                    return RegisterResult.SUCCESS;
                }
            }

            //Register the rest of the nodes, which are children
            for (int i = 0; i < root_nodes.Count; ++i) {
                // A child is attached under the node of its direct parent. That parent must
                // already sit in some tree on this layer, otherwise the call ends in the warning
                // below with FAILED.
                INode foundNode = root_nodes[i].find(obj.transform.parent);
                if (foundNode != null) {
                    subscribeDestroyDispatcher(obj);
                    // The non-short-circuit & runs both addChild and onRegister even if one
                    // returns false. Either false gives FAILED.
                    if (!(retVal & foundNode.addChild(createNode(foundNode, obj.transform)) & this.onRegister(obj))) {
                        return RegisterResult.FAILED;
                    }
                    else {
                        return RegisterResult.SUCCESS;
                    }
                }
            }

            //If code goes here, something is wrong with the logic above
            Debug.LogWarning(string.Format("Object is not registered: {0}. No valid node was found.", obj.name), obj);
            return RegisterResult.FAILED;
        }

        /// <summary>
        /// Removes a object from the <c>Nodes</c> construct
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool unregisterObject(GameObject obj) {
            bool retVal = true;

            // Finds the tree that contains obj anywhere, not only at its root.
            ObjectNode root = root_nodes.Find(n => n.find(obj) != null);

            if (root == null) {
                Debug.LogWarning(string.Format("Object was never registered: {0}. Nothing was removed!", obj.name), obj);
                return false;
            }

            //Unregister the root node
            if (obj.transform.parent == null) {
                unsubscribeDestroyDispatcher(obj);
                // Removing the root drops the whole tree. All three parts are evaluated because of
                // &.
                return retVal & root_nodes.Remove(root) & this.onUnRegister(obj);
            }

            //Unregister the rest of the nodes, which are children
            for (int i = 0; i < root_nodes.Count; ++i) {
                INode foundNode = root_nodes[i].find(obj.transform.parent);
                if (foundNode != null) {
                    unsubscribeDestroyDispatcher(obj);
                    // Removes obj's node from its parent's child list, which detaches obj's whole
                    // subtree.
                    return retVal & foundNode.removeChild((foundNode as ObjectNode).find(obj)) & this.onUnRegister(obj);
                }
            }

            //If code goes here, something is wrong with the logic above
            Debug.LogWarning(string.Format("No valid node was found for given GameObject: {0}. Nothing was removed!", obj.name), obj);
            return false;
        }

        /// <summary>
        /// Makes the node of a registered object; EventLayer makes EventHandlerNodes.
        /// </summary>
        protected virtual ObjectNode createNode(INode parent, Transform transform) {
            return new ObjectNode(parent, transform);
        }

        /// <summary>
        /// Subclass hooks. Returning false only changes the result, because the tree has already
        /// been changed.
        /// </summary>
        protected virtual bool onRegister(GameObject obj) {
            return true;
        }
        protected virtual bool onUnRegister(GameObject obj) {
            return true;
        }

        /// <summary>
        /// Reuses an existing DestroyDispatcher or adds one, then recurses into every child.
        /// </summary>
        private void subscribeDestroyDispatcher(GameObject obj) {
            DestroyDispatcher dispatcher = obj.GetComponent<DestroyDispatcher>();
            if (dispatcher != null) {
                dispatcher.OnObjectDestroyed += this.onDestroyed;
            }
            else {
                dispatcher = obj.AddComponent<DestroyDispatcher>();
                dispatcher.OnObjectDestroyed += this.onDestroyed;
            }

            if (dispatcher.transform.childCount > 0)
            {
                foreach (Transform child in dispatcher.transform)
                {
                    //Recursion
                    this.subscribeDestroyDispatcher(child.gameObject);
                }
            }
        }
        /// <summary>
        /// Precondition: obj and each descendant carry a DestroyDispatcher, as
        /// subscribeDestroyDispatcher leaves them. Children are handled before the object itself.
        /// </summary>
        private void unsubscribeDestroyDispatcher(GameObject obj) {
            DestroyDispatcher dispatcher = obj.GetComponent<DestroyDispatcher>();

            if (dispatcher.transform.childCount > 0) {
                foreach (Transform child in dispatcher.transform) {
                    //Recursion
                    this.unsubscribeDestroyDispatcher(child.gameObject);
                }
            }

            dispatcher.OnObjectDestroyed -= this.onDestroyed;
        }
        private void onDestroyed(GameObject go) {
            this.unregisterObject(go);
        }

        /// <summary>
        /// Enumerates a snapshot of the roots, so registering or unregistering during iteration
        /// does not affect it.
        /// </summary>
        public IEnumerator GetEnumerator() {
            return new Enumerator<INode>(root_nodes.ToArray());
        }
    }
}
