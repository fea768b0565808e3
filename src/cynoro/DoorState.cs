/*
 * Abstract state for one door leaf: each subclass reports its Type and, in execute, applies itself
 * to the Animator and BoxCollider2D given at construction.
 */
using System;
using UnityEngine;

namespace cynoro
{
    public abstract class DoorState 
    {
        public enum Type
        {
            OPEN,
            CLOSE,
            OPENING,
            CLOSING,
        }

        public abstract Type StateType { get; }

        private Animator door_animator;
        private BoxCollider2D door_collider;

        public Animator DoorAnimator { get { return door_animator; } }
        public BoxCollider2D DoorCollider { get {  return door_collider; } }

        public DoorState(Animator animator, BoxCollider2D collider)
        {
            door_animator = animator;
            door_collider = collider;
        }

        public abstract void execute();
    }
}
