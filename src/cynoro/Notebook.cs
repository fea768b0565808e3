/*
 * Equipment that stores notebook items, unique by UUID, and shows them through the NotebookUI HUD
 * while equipped. The item list is created in onStart, so addItem and removeItem need Start to
 * have run. The HUD is found in two retrying steps: first the game mode, then its viewport's
 * NotebookUI.
 */
using framework.gameframework;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace cynoro
{
    class Notebook : Equipment
    {
        /// <summary>
        /// Returns a copy, so callers can't change the stored list through it.
        /// </summary>
        public NotebookItem[] Items { get { return items.ToArray(); } }

        private List<NotebookItem> items;
        private NotebookUI notebook_ui;

        public void addItem(NotebookItem notebookItem)
        {
            // Adding an item whose UUID is already stored does nothing.
            var existingItem = items.Find(i => i.UUID == notebookItem.UUID);

            if (existingItem == null)
            {
                items.Add(notebookItem);
            }
        }

        public void removeItem(NotebookItem notebookItem)
        {
            var existingItem = items.Find(i => i.UUID == notebookItem.UUID);
            
            if (existingItem != null)
            {
                items.Remove(notebookItem);
            }
        }

        protected override void onStart()
        {
            items = new List<NotebookItem>();
            StartCoroutine(initializeGameMode());
        }

        protected override void onEquip()
        {
            if (notebook_ui == null)
            {
                Debug.Log("notebook ui is null");
                return;
            }
            // show builds elements from the items as they are now; items added while equipped
            // appear after the next equip.
            notebook_ui.show(this);
        }

        protected override void onUnEquip()
        {
            if (notebook_ui == null)
            {
                Debug.Log("notebook ui is null");
                return;
            }
            notebook_ui.hide();
        }

        private IEnumerator initializeGameMode()
        {
            var game_mode = GamePlayStatics.get<GameModeBase>();
            if (game_mode == null)
            {
                yield return new WaitForEndOfFrame();
                StartCoroutine(initializeGameMode());
                yield break;
            }
            // Coroutines run synchronously until their first yield. If both lookups succeed at
            // once, the UI is set before Start's onUnEquip call; otherwise that call only logs.
            StartCoroutine(initializeViewport(game_mode));
        }

        private IEnumerator initializeViewport(GameModeBase gameMode)
        {
            notebook_ui = gameMode.Viewport.getHUD<NotebookUI>();
            if (notebook_ui == null)
            {
                yield return new WaitForEndOfFrame();
                StartCoroutine(initializeViewport(gameMode));
            }
        }
    }
}
