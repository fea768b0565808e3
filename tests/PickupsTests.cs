/*
 * Tests for pickups, the inventory and the notebook. Four tests read one shared scripted walk, run
 * once on first use, by slicing its output after the echo of a command. Two tests drive
 * InventoryManager and Notebook directly: capacity and duplicates, slot reuse after removal,
 * selection that wraps around, and the notebook's rule for repeated items.
 */
using System;
using System.Collections.Generic;
using cynoro;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PickupsTests
    {
        // One walk for all four jobs: flashlight at 14, letter O at 16, notebook at 18, letter G at 20.
        // The camera is static at x 0: world x maps to screen 960 + 108 x, so at x 14 the player is at
        // screen 2472; the mouse goes right-above (2772, 640), then left-above (2172, 640).
        private static readonly Lazy<string> walk = new Lazy<string>(() => ExampleRun.run(ExampleRun.OPENING +
            "; hold d 120; show Popup; press e; show PickUp; show Icon" +
            "; mouse 2772 640; press i; show Inventory; press e; press q; show Flashlight; show TopLeft" +
            "; mouse 2172 640; show Flashlight" +
            "; press i; hold d 20; press e; hold d 20; press e; hold d 20; press e; press i; press e; show Letter; show Entry"));

        /// <summary>
        /// Finds the first echo of a command, so "show Flashlight" means its first show, with the
        /// mouse to the right.
        /// </summary>
        private static int after(string command) => walk.Value.IndexOf("> " + command, StringComparison.Ordinal);

        [Fact]
        public void FlashlightPickUpFillsSlotZeroAndDisappears()
        {
            string output = walk.Value;
            // The interaction popup is printed at the flashlight's spot, (14.00, 1.00).
            Assert.Contains("InteractionPopup (14.00, 1.00)", ExampleRun.objectBlock(output, "InteractionPopup", after("show Popup")));
            Assert.Contains("NotebookPickUp", ExampleRun.objectBlock(output, "NotebookPickUp", after("show PickUp")));
            // The text is cut at "show Icon", so only the "show PickUp" printout is searched; the
            // empty result means the flashlight pickup is gone.
            Assert.Equal("", ExampleRun.objectBlock(output.Substring(0, after("show Icon")), "FlashlightPickUp", after("show PickUp")));
            Assert.Contains("sprite=Flashlight", ExampleRun.objectBlock(output, "Icon", after("show Icon")));
        }

        [Fact]
        public void SelectingTheFlashlightInTheOpenInventoryEquipsItWithItsLightOn()
        {
            string output = walk.Value;
            Assert.Contains("Animator IsOpen", ExampleRun.objectBlock(output, "Inventory", after("show Inventory")));
            // From the first flashlight show onward: the inventory was opened, the item picked
            // with e and confirmed with q.
            string shown = output.Substring(after("show Flashlight"));
            // With the mouse to the right, the flashlight sits 0.60 right of the player at x 14.
            Assert.StartsWith("Flashlight(Clone) (14.60, 0.00)", ExampleRun.objectBlock(shown, "Flashlight(Clone)"));
            Assert.Contains("IsEquipped=True", ExampleRun.objectBlock(shown, "Flashlight(Clone)"));
            Assert.Contains("    Light2D intensity", ExampleRun.objectBlock(shown, "FlashlightBeam"));
            Assert.Contains("sprite=TopLeftSelected", ExampleRun.objectBlock(shown, "TopLeft"));
        }

        [Fact]
        public void MouseLeftOfThePlayerMovesTheFlashlightToTheLeftSlotAimingAtIt()
        {
            // With the mouse to the left, it moves to 0.60 left of the player, at 13.40, and the
            // beam is printed at (12.45, 0.32).
            string shown = walk.Value.Substring(after("mouse 2172 640"));
            Assert.StartsWith("Flashlight(Clone) (13.40, 0.00)", ExampleRun.objectBlock(shown, "Flashlight(Clone)"));
            Assert.StartsWith("FlashlightBeam (12.45, 0.32)", ExampleRun.objectBlock(shown, "FlashlightBeam"));
        }

        [Fact]
        public void LetterGoesIntoTheNotebookOnlyWhenTheNotebookIsCarried()
        {
            string output = walk.Value;
            // By "show Letter", letter O still lies in the world while letter G has been picked
            // up.
            int letters = after("show Letter");
            Assert.NotEqual("", ExampleRun.objectBlock(output, "LetterO", letters));
            Assert.Equal("", ExampleRun.objectBlock(output, "LetterG", letters));
            int entries = after("show Entry");
            Assert.Contains("TextMeshProUGUI \"G\"", ExampleRun.objectBlock(output, "NotebookEntry(Clone)", entries));
            // Splitting after "show Entry" and dropping the first piece leaves one piece per
            // entry, so exactly one entry exists.
            Assert.Single(output.Substring(entries).Split("NotebookEntry(Clone)")[1..]);
        }

        private static Equipment item(string name)
        {
            // A KeyCard serves as plain Equipment with no further setup.
            return new GameObject(name).AddComponent<KeyCard>();
        }

        [Fact]
        public void InventoryKeepsCapacityNoDuplicatesFreesSlotsOnRemovalAndWrapsSelection()
        {
            Play.fresh();
            var logs = new List<string>();
            // Every log message is kept, so the one expected message is also the only one.
            Application.logMessageReceived += (text, trace, type) => logs.Add(text);
            InventoryManagerInfo info;
            // info is a struct declared without new, so both fields must be set before it can be
            // passed.
            info.animator = null;
            // Room for three items.
            info.element_slots = 3;
            var inventory = new InventoryManager(info);
            var added = new List<Equipment>();
            var removed = new List<Equipment>();
            var selected = new List<(Equipment, int)>();
            inventory.onEquipmentAdded += added.Add;
            inventory.onEquipmentRemoved += removed.Add;
            inventory.onEquipmentSelectionIndexChanged += (e, i) => selected.Add((e, i));
            Equipment a = item("a"), b = item("b"), c = item("c"), d = item("d");

            inventory.addEquipment(a);
            inventory.addEquipment(b);
            // Adding a again raises no event, and d, the fourth item, is refused with "Inventory
            // is full!".
            inventory.addEquipment(a);
            inventory.addEquipment(c);
            inventory.addEquipment(d);
            Assert.Equal(new[] { a, b, c }, added);
            Assert.Equal(new[] { "Inventory is full!" }, logs);

            inventory.removeEquipment(b);
            // Removing b a second time raises no second event.
            inventory.removeEquipment(b);
            Assert.Equal(new[] { b }, removed);

            // b's slot stays free, so c keeps slot 2, as the UI slots show it, and d takes slot 1.
            inventory.selectNextEquipmentSlot();
            // Starting from selection 0, the first call selects b's empty slot 1 and reports
            // (null, 1); the second selects c in slot 2, which equips c and activates it.
            inventory.selectNextEquipmentSlot();
            Assert.True(c.IsEquipped && c.gameObject.activeSelf);
            // From slot 2 the selection wraps to slot 0, so c is unequipped and hidden while a is
            // equipped.
            inventory.selectNextEquipmentSlot();
            Assert.True(!c.IsEquipped && !c.gameObject.activeSelf && a.IsEquipped);
            // d takes the free slot 1; going back from 0 wraps to 2, giving (c, 2), then reaches
            // 1, giving (d, 1).
            inventory.addEquipment(d);
            inventory.selectPreviousEquipmentSlot();
            inventory.selectPreviousEquipmentSlot();
            Assert.Equal(new[] { a, b, c, d }, added);
            Assert.Equal(new[] { ((Equipment) null, 1), (c, 2), (a, 0), (c, 2), (d, 1) }, selected);
            Assert.True(d.IsEquipped && !a.IsEquipped);
        }

        [Fact]
        public void NotebookAddsAnItemOnceButTwoLettersOfOneType()
        {
            Play.fresh();
            Notebook notebook = new GameObject("notebook").AddComponent<Notebook>();
            EngineHost.frame();
            // Adding the same instance twice keeps one copy, while a new G letter is another
            // instance and is kept, giving 2 items with the first added still first.
            var letter = new LetterNotebookItem(LetterType.G);

            notebook.addItem(letter);
            notebook.addItem(letter);
            notebook.addItem(new LetterNotebookItem(LetterType.G));

            Assert.Equal(2, notebook.Items.Length);
            Assert.Same(letter, notebook.Items[0]);
        }
    }
}
