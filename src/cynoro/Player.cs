/*
 * Player pawn that finds its movement, animator and equipment components lazily. Each LateUpdate
 * it moves the equipped item to an up, down, left or right slot, depending on where the mouse
 * points relative to the player on screen. Camera and inventory managers are polled from Start
 * until GamePlayStatics returns them, and the inventory then receives all equipment found under
 * the player. Equipping and dropping reparent an item, rebuild the equipment list and update the
 * inventory, then call equip again on whatever was equipped before. Those two methods need the
 * inventory manager.
 */
using framework.gameframework;
using framework.gameframework.actors;
using framework.gameframework.actors.camera;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

namespace cynoro
{
    [RequireComponent(typeof(PlayerMovement))]
    [RequireComponent(typeof(Animator))]
    public class Player : Pawn
    {
        public delegate void InteractionEvent(Player player);

        /// <summary>
        /// PlayerController.interact invokes this with this player when the interact input is
        /// performed.
        /// </summary>
        public InteractionEvent OnInteract;

        #region Player Components
        private PlayerMovement player_movement;
        private Animator player_animator;
        private EquipmentController player_equipment_controller;
        #endregion

        #region Player Managers
        private CameraManager camera_manager;
        private InventoryManager inventory_manager;
        #endregion

        #region Player Props
        /// <summary>
        /// Filled on the first read of PlayerEquipment. Rebuilt on each equip or drop, with
        /// inactive items included.
        /// </summary>
        private List<Equipment> player_equipment;
        #endregion

        public PlayerMovement PlayerMovement { get
            {
                if (player_movement == null) {
                    List<PlayerMovement> movement_components = new(GetComponents<PlayerMovement>());
                    // Picks the first PlayerMovement that is active and enabled. If none is, the
                    // result stays null and the search repeats on the next read.
                    player_movement = movement_components.Find(mc => mc.isActiveAndEnabled);
                }
                return player_movement;
            }
        }

        public Animator PlayerAnimator { get
            {
                if (player_animator == null) {
                    player_animator = GetComponent<Animator>();
                }
                return player_animator;
            }
        }

        public EquipmentController PlayerEquipmentController { get {
                if (player_equipment_controller == null)
                {
                    player_equipment_controller = GetComponentInChildren<EquipmentController>();
                }
                return player_equipment_controller;
            } }
        public Equipment[] PlayerEquipment { get {
                if (player_equipment == null) {
                    // This first build leaves out items on inactive objects, as
                    // GetComponentsInChildren does by default.
                    player_equipment = new(GetComponentsInChildren<Equipment>());
                }
                // Returns a copy on every read, so callers cannot change the cached list.
                return player_equipment.ToArray();
            } }

        private void Start()
        {
            StartCoroutine(initializeCameraManager());
            StartCoroutine(initializeInventoryManager());
        }

        /// <summary>
        /// Runs after Update so the slot choice uses this frame's final player position; it waits
        /// for the camera manager.
        /// </summary>
        private void LateUpdate()
        {
            if (camera_manager == null) return;
            handleEquipmentLocation();
        }

        #region Interactions

        public void equipNewItem(Equipment equipment) {
            // Remembered before reparenting, so the same item can be equipped again once the list
            // is rebuilt.
            Equipment currently_equipped = Array.Find(PlayerEquipment, e => e.IsEquipped && e.gameObject.activeInHierarchy);

            equipment.transform.parent = transform;
            // Rebuilt with inactive children included, so items on inactive objects stay in the
            // list.
            player_equipment = new(GetComponentsInChildren<Equipment>(true));
            inventory_manager.addEquipment(equipment);

            if (currently_equipped != null) {
                currently_equipped.equip();
            }
        }

        public void dropEquippedItem(Equipment equipment) {
            Equipment currently_equipped = Array.Find(PlayerEquipment, e => e.IsEquipped && e.gameObject.activeInHierarchy);

            equipment.transform.parent = null;
            player_equipment = new(GetComponentsInChildren<Equipment>(true));
            inventory_manager.removeEquipment(equipment);

            if (currently_equipped != null) {
                currently_equipped.equip();
            }
        }

        private void handleEquipmentLocation()
        {
            Vector3 mouse_position = Mouse.current.position.ReadValue();

            // Both positions are in screen pixels so the difference is a screen direction.
            Vector3 anchor_position = camera_manager.ActiveCamera.WorldToScreenPoint(transform.position);

            // Unit-length screen direction from the player to the mouse. The products below
            // compare how far it points along each of the player's four axes.
            Vector3 direction = (mouse_position - anchor_position).normalized;

            // Up and down are negatives of each other, and so are right and left, so at most one
            // of each pair is positive.
            float up_scalar_product = Vector3.Dot(direction, transform.up);
            float down_scalar_product = Vector3.Dot(direction, -transform.up);
            float right_scalar_product = Vector3.Dot(direction, transform.right);
            float left_scalar_product = Vector3.Dot(direction, -transform.right);
            
            Equipment currently_equiped = Array.Find(PlayerEquipment, e => e.IsEquipped && e.gameObject.activeInHierarchy);

            if (currently_equiped == null) {
                return;
            }

            #region up
            if (up_scalar_product > 0) // mouse above player
            {
                // A mouse 100 px right of and 170 px above the player gives up larger than right,
                // so UP. At 170 px right and 100 px above, right is larger, so RIGHT.
                if (up_scalar_product > left_scalar_product && up_scalar_product > right_scalar_product) // mouse mostly up --> 1st quadrant
                {
                    PlayerEquipmentController.AssignTo(EquipmentSlotType.UP, currently_equiped);
                }
                else if (up_scalar_product > left_scalar_product && up_scalar_product < right_scalar_product) // mouse mostly up but more right --> slight change to 2nd quadrant
                {
                    PlayerEquipmentController.AssignTo(EquipmentSlotType.RIGHT, currently_equiped);
                }
                else if (up_scalar_product < left_scalar_product) // mouse more left of player --> 2nd quadrant
                {
                    // At exactly 45° up equals right, which matches none of these three tests, so
                    // the slot is left unchanged.
                    PlayerEquipmentController.AssignTo(EquipmentSlotType.LEFT, currently_equiped);
                }
            }
            #endregion
            else if (down_scalar_product > 0) // mouse below or next to the player
            {
                // Mirror of the up case for a mouse below the player. With an upright player, a
                // mouse exactly level makes up and down both zero, so neither block assigns a
                // slot.
                if (down_scalar_product > left_scalar_product && down_scalar_product > right_scalar_product) // mouse mostly under --> 4th quadrant
                {
                    PlayerEquipmentController.AssignTo(EquipmentSlotType.DOWN, currently_equiped);
                }
                else if (down_scalar_product > left_scalar_product && down_scalar_product < right_scalar_product) // mouse mostly under but more right --> slight change to 3rd quadrant
                {
                    PlayerEquipmentController.AssignTo(EquipmentSlotType.RIGHT, currently_equiped);
                }
                else if (down_scalar_product < left_scalar_product) // mouse more left of player --> 3rd quadrant
                {
                    PlayerEquipmentController.AssignTo(EquipmentSlotType.LEFT, currently_equiped);
                }
            }
        }
        #endregion

        #region Initialization
        IEnumerator initializeCameraManager() {
            camera_manager = GamePlayStatics.get<CameraManager>();
            if (camera_manager == null)
            {
                yield return new WaitForEndOfFrame();
                StartCoroutine(initializeCameraManager());
            }
        }

        IEnumerator initializeInventoryManager() {
            inventory_manager = GamePlayStatics.get<InventoryManager>();
            if (inventory_manager == null) {
                yield return new WaitForEndOfFrame();
                StartCoroutine(initializeInventoryManager());
                // Ends this run, so only the retry that finds the manager adds the equipment.
                yield break;
            }

            // Registers with the inventory every item found at this moment.
            foreach (Equipment equipment in PlayerEquipment) {
                inventory_manager.addEquipment(equipment);
            }
        }
        #endregion
    }
}
