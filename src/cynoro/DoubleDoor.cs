/*
 * Opens and closes a pair of DoorControl leaves when a Player enters or leaves its trigger, unless
 * locked, and switches a 2D shadow caster with them. It raises onEnter and onExit for lock
 * components before acting. Locking only changes a flag, so an unlock while the player stands
 * inside takes effect at the next entry.
 */
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

namespace cynoro
{
    public class DoubleDoor : MonoBehaviour
    {
        public delegate void DoorEvent(DoubleDoor door, Player player);

        [SerializeField] private bool Locked;
        [SerializeField] private DoorControl Left;
        [SerializeField] private DoorControl Right;
        [SerializeField] private ShadowCaster2D ShadowCaster;

        public bool IsLocked { get { return Locked; } }

        private void Awake()
        {
            
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            Player player = collision.GetComponent<Player>();
            if (player != null)
            {
                if (onEnter != null) onEnter(this, player);
                // Locked is read after onEnter runs, so a handler that changes it during the event
                // decides whether the doors open now.
                if (Locked)
                {
                    return;
                }

                Left.open();
                Right.open();
                ShadowCaster.enabled = false;
            }
        }

        private void OnTriggerExit2D(Collider2D collision)
        {
            
            Player player = collision.GetComponent<Player>();
            if (player != null)
            {
                if (onExit != null) onExit(this, player);
                Left.close();
                Right.close();
                ShadowCaster.enabled = true;
            }
        }

        public void lockIt()
        {
            Locked = true;
        }

        public void unlockIt()
        {
            Locked = false;
        }

        public DoorEvent onEnter;
        public DoorEvent onExit;
    }
}
