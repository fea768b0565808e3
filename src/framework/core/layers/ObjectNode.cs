/*
 * Builds a tree of nodes that mirrors a Transform hierarchy. The constructor wraps one Transform,
 * tags its GameObject with a RegisterID, then recursively wraps every child Transform through
 * createChild. Children are identified by the Transform's instance ID, so adding and removing
 * compare IDs rather than node references. find walks the subtree depth-first by that ID.
 */
using framework.utilities.dispatchers;
using UnityEngine;
using framework.core.layers.helpers;

namespace framework.core.layers
{
    using System;

    public class ObjectNode : Node<ObjectNode>{
        private Transform transform;
        
        public int LayerID => transform.gameObject.layer;

        public int InstanceID => Transform.GetInstanceID();
        public Transform Transform => transform;

        /// <summary>
        /// Construtor for <c>ObjectNode</c>.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="transform"></param>
        public ObjectNode(INode parent, Transform transform) : base(parent) {
            this.transform = transform;

            // Adds a new RegisterID component on every construction and stores the GameObject's
            // instance ID in it, which differs from the Transform's ID that InstanceID and find
            // use.
            RegisterID.applyOn(this.transform.gameObject, this.transform.gameObject.GetInstanceID());

            // Children are built in the constructor, so a whole subtree is wrapped at once;
            // because createChild is virtual, subclasses get their own node type for all
            // descendants too.
            foreach (Transform child in transform) {
                addChild(createChild(child));
            }
        }

        /// <summary>
        /// Wraps a child Transform in a node of this node's kind (EventHandlerNode overrides it).
        /// </summary>
        protected virtual ObjectNode createChild(Transform child) {
            return new ObjectNode(this, child);
        }

        public override bool addChild(INode child) {
            if (child == null) {
                Debug.LogWarning("Child is null, no node was added!");
                return false;
            }

            // Duplicates are judged by Transform instance ID; for example, two separate nodes
            // wrapping the same child Transform count as one, so the second add returns false.
            INode found = Array.Find(Childeren, (n) => {
                return (n as ObjectNode).InstanceID == (child as ObjectNode).InstanceID;
            });

            if (found != null) {
                Debug.LogWarning("Trying to add duplicate node, no node was added!");
                return false;
            } else {
                // addToNodeList also rejects the same reference, but the ID check above already
                // covers that case.
                return addToNodeList(child);
            }
        }
        public override bool removeChild(INode child) {
            bool retVal = false;

            if (child == null)
            {
                Debug.LogWarning("Child is null, no node was removed!");
                return retVal;
            }

            // The held child is looked up by ID, so passing a different node object for the same
            // Transform still removes the one actually stored.
            INode foundChild = Array.Find(Childeren, (n) => {
                return (n as ObjectNode).InstanceID == (child as ObjectNode).InstanceID;
            });

            if (foundChild == null)
            {
                Debug.LogWarning("Child was not found on node, no node was removed!");
                return false;
            } else
            {
                return removeFromNodeList(foundChild);
            }
        }

        /// <summary>
        /// Both overloads return null for a null argument and otherwise search by the Transform's
        /// instance ID, so a GameObject and its Transform find the same node.
        /// </summary>
        public ObjectNode find(Transform transform) {
            if (transform == null) {
                return null;
            }

            return find(transform.GetInstanceID());
        }
        public ObjectNode find(GameObject gameObject) {
            if (gameObject == null) {
                return null;
            }

            return find(gameObject.transform.GetInstanceID());
        }

        /// <summary>
        /// Depth-first pre-order search: this node first, then each child subtree in insertion
        /// order; returns the first match, or null if none is found.
        /// </summary>
        public ObjectNode find(int instanceID) {

            if (InstanceID == instanceID) {
                return this;
            }

            foreach (INode child in Childeren) {
                ObjectNode tmp = (child as ObjectNode).find(instanceID);
                if (tmp != null) {
                    return tmp;
                }
            }

            return null;
        }

        public override string ToString() {
            return "["+Transform.gameObject.name+"]";
        }
    }
}
