/*
 * Routes PlayerInput callbacks to the player controller and to the dialog, inventory and cheat
 * managers, and switches which input action map is active. Switching disables all actions, records
 * the current map in previous_action_map and makes the requested one current, so the inventory and
 * cheat menus can return to the map that was active before them. Managers are polled from Start
 * until GamePlayStatics returns them. The inventory manager is the exception: it is fetched when
 * the inventory is first toggled.
 */
using framework.core;
using framework.gameframework;
using framework.diagnostics;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

namespace cynoro
{
    [RequireComponent(typeof(PlayerController))]
    [RequireComponent(typeof(PlayerInput))]
    [RequireComponent(typeof(PlayerInputDeviceCallbackHandler))]
    class PlayerInputController : MonoBehaviour
    {
        #region InputActions
        private PlayerInput player_input;
        public PlayerInput PlayerInput { get { return player_input; } }
        #endregion

        #region PlayerController
        private PlayerController player_controller;
        #endregion

        #region Managers
        private CheatManager cheat_manager;

        private DialogManager dialog_manager;

        private InventoryManager inventory_manager;
        #endregion

        private InputActionMap previous_action_map;

        /// <summary>
        /// Maps each InputActionMapType to an action map name. setInputActionMap rejects types
        /// without an entry.
        /// </summary>
        private Dictionary<InputActionMapType, string> input_action_maps;

        // Start is called before the first frame update
        void Start()
        {
            // The names must match the action map names in the PlayerInput asset exactly;
            // FindActionMap is called with throwIfNotFound set.
            input_action_maps = new()
            {
                { InputActionMapType.CHEAT, "CheatControls" },
                { InputActionMapType.PLAYER, "PlayerControls" },
                { InputActionMapType.CONVERSATION, "ConversationControls" },
                { InputActionMapType.INVENTORY, "InventoryControls" }
            };

            player_controller = GetComponent<PlayerController>();
            player_input = GetComponent<PlayerInput>();

            StartCoroutine(initializeCheatManager());
            StartCoroutine(initializeDialogManager());
        }

        private void OnGUI()
        {
            // Nothing is drawn until initializeCheatManager has found the manager.
            if (cheat_manager == null)
            {
                return;
            }
            cheat_manager.draw();
        }

        public void setInputActionMap(InputActionMapType type)
        {
            // Unknown types only log a warning and leave the active map untouched.
            if (!input_action_maps.ContainsKey(type))
            {
                Debug.LogWarning(string.Format("Invalid action map: {0}", type.ToString()));
                return;
            }
            // Disabling every action first means only the map assigned as current afterwards is
            // active, since PlayerInput enables the map it is given.
            player_input.actions.Disable();
            try {
                // Recorded before the switch, so a later call with previous_action_map goes back
                // to the map that is active now.
                previous_action_map = player_input.currentActionMap;
                player_input.currentActionMap = player_input.actions.FindActionMap(input_action_maps[type], true);
            } catch(System.Exception e) {
                Debug.LogWarning(e.Message);
            }
        }

        /// <summary>
        /// Same switch for a map object, used to return to previous_action_map. It too overwrites
        /// previous_action_map with the map being left.
        /// </summary>
        public void setInputActionMap(InputActionMap actionMap)
        {
            player_input.actions.Disable();
            try {
                previous_action_map = player_input.currentActionMap;
                player_input.currentActionMap = actionMap;
            }catch(System.Exception e) {
                Debug.LogWarning(e.Message);
            }
        }

        #region PlayerActions
        public void onMove(InputAction.CallbackContext callbackContext)
        {
            // Forwards the 2D value on every callback phase, not only when performed.
            player_controller.move(callbackContext.ReadValue<Vector2>());
        }

        public void onInteract(InputAction.CallbackContext callbackContext)
        {
            if (callbackContext.performed)
            {
                player_controller.interact();
            }
        }
        #endregion

        #region ConversationActions
        public void onContinueConversation(InputAction.CallbackContext callbackContext)
        {
            // Ignored until initializeDialogManager has found the manager.
            if (dialog_manager != null && callbackContext.performed) {
                dialog_manager.displayNextSentence();
            }
        }
        #endregion

        #region InventoryActions
        public void onToggleInventory(InputAction.CallbackContext callbackContext) {
            if (callbackContext.performed) {
                if (inventory_manager == null) {
                    inventory_manager = GamePlayStatics.get<InventoryManager>();
                }
                // Close: hide and switch back. Because the switch records the inventory map as
                // previous, previous_action_map then holds the inventory map.
                if (inventory_manager.IsVisible) {
                    inventory_manager.hide();
                    setInputActionMap(previous_action_map);
                    return;
                }
                inventory_manager.show();
                // Open: from PlayerControls, previous_action_map becomes PlayerControls and
                // InventoryControls becomes current, so closing returns to PlayerControls.
                previous_action_map = player_input.currentActionMap;
                setInputActionMap(InputActionMapType.INVENTORY);        
            }
        }

        public void onNavigateInventory(InputAction.CallbackContext callbackContext) {
            if (callbackContext.performed) {
                // Mathf.Sign returns 1 for zero, so a value of 0 also selects the next slot. Uses
                // the inventory manager fetched by onToggleInventory, which is what opens this
                // map.
                if (Mathf.Sign(callbackContext.ReadValue<float>()) > 0) {
                    inventory_manager.selectNextEquipmentSlot();
                    return;
                }
                inventory_manager.selectPreviousEquipmentSlot();
            }
        }

        public void onReturn(InputAction.CallbackContext callbackContext) {
            if (callbackContext.performed) {
                // Needs initializeCheatManager to have found the cheat manager.
                cheat_manager.accept();
            }
        }
        #endregion

        #region CheatActions
        public void onToggleCheatMenu(InputAction.CallbackContext callbackContext) {
            if (callbackContext.performed) {
                
                cheat_manager.toggle();
                
                // Visibility is read after toggle. A menu just opened switches to CheatControls,
                // and one just closed returns to previous_action_map, so opening from
                // InventoryControls and closing again ends back in InventoryControls.
                if (cheat_manager.IsVisible)
                {
                    player_input.actions.Disable();
                    try
                    {
                        setInputActionMap(InputActionMapType.CHEAT);
                    }
                    catch(System.Exception e)
                    {
                        Debug.LogWarning(e.Message);
                    }
                }
                else
                {
                    player_input.actions.Disable();
                    try
                    {
                        setInputActionMap(previous_action_map);
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogWarning(e.Message);
                    }
                }
            }
        }
        #endregion

        #region Initialization
        IEnumerator initializeCheatManager()
        {
            cheat_manager = GamePlayStatics.get<CheatManager>();
            if (cheat_manager == null)
            {
                // Retried by a new run of the coroutine after each end of frame until the manager
                // exists.
                yield return new WaitForEndOfFrame();
                StartCoroutine(initializeCheatManager());
            }
        }
        IEnumerator initializeDialogManager()
        {
            dialog_manager = GamePlayStatics.get<DialogManager>();
            if (dialog_manager == null)
            {
                yield return new WaitForEndOfFrame();
                StartCoroutine(initializeDialogManager());
            }
        }
        #endregion
    }
}
