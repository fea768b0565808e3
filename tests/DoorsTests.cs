/*
 * Tests for the doors in the example level and for the DoorControl leaf on its own. The first
 * group shares one scripted walk past every door and reads the dump of each show by its index;
 * door and text turn a dump into a short string to compare. The last test builds one door directly
 * and records the leaf's animator flags and collider frame by frame while open and close
 * alternate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cynoro;
using framework.gameframework.timing;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class DoorsTests
    {
        // One walk along the doors: unlocked at 24; key card door at 29 (e without the card, the card
        // at 27, e with it, out and in again); password door at 33 (wrong, right, right again); the master
        // door at 37 (right); the switch at 40 (unlock, lock, into the door at 42, back, unlock, in again).
        private static readonly Lazy<string[]> shows = new Lazy<string[]>(() => ExampleRun.run(ExampleRun.OPENING +
            "; hold d 215; wait 15; show UnlockedDoor; hold d 20; wait 15; show UnlockedDoor" +
            "; hold d 35; press e; show KeyCardDoor; hold a 20; press e; hold d 20; press e; show KeyCardDoor; hold a 20; hold d 20; wait 15; show KeyCardDoor" +
            "; show InteractionPopup; hold d 40; show InteractionPopup; press e; show PasswordUI" +
            "; submit nope; wait 20; show Sentence; press space; press e; submit cynoro; wait 20; show Sentence; press space; wait 20; show DialogBox; show PasswordDoor" +
            "; press e; submit cynoro; wait 20; show Sentence; press space; wait 20; show PasswordDoor" +
            "; hold d 40; press e; submit cynoro; wait 20; show Sentence; press space; wait 30; show FullScreenImage" +
            "; hold d 30; press e; wait 20; show Sentence; press space; press e; wait 20; show Sentence; press space; hold d 20; wait 15; show SwitchDoor" +
            "; hold a 20; press e; wait 20; press space; hold d 20; wait 15; show SwitchDoor").Split("> show ").Skip(1).ToArray());

        // The door's lock, its leaves' state (both alike) and its shadow caster, in the show numbered `index`.
        private static string door(int index, string name)
        {
            string show = shows.Value[index];
            string leaf(string side)
            {
                string block = ExampleRun.objectBlock(show, name + side);
                // The third line of a leaf's block is read as its animator state; " passable" is
                // added when its BoxCollider2D is disabled.
                return block.Split('\n')[2].Trim() + (block.Contains("BoxCollider2D (disabled)") ? " passable" : "");
            }
            // Both leaves must be in the same state; after this only the left one is reported.
            Assert.Equal(leaf("Left"), leaf("Right"));
            string door = ExampleRun.objectBlock(show, name);
            // Builds strings such as "locked Animator IsClosed" or "Animator IsOpened passable
            // unshadowed".
            return (door.Contains("IsLocked=True") ? "locked " : "") + leaf("Left") + (door.Contains("ShadowCaster2D (disabled)") ? " unshadowed" : "");
        }

        /// <summary>
        /// Returns the trimmed second line of the block, or null when the block has fewer than two
        /// lines.
        /// </summary>
        private static string text(int index, string name) => ExampleRun.objectBlock(shows.Value[index], name).Split('\n').ElementAtOrDefault(1)?.Trim();

        [Fact]
        public void UnlockedDoorOpensWhileThePlayerIsInTheDoorwayThenCloses()
        {
            // Show 0 is taken while the player stands in the doorway, and show 1 after walking on.
            Assert.Equal("Animator IsOpened passable unshadowed", door(0, "UnlockedDoor"));
            Assert.Equal("Animator IsClosed", door(1, "UnlockedDoor"));
        }

        [Fact]
        public void KeyCardDoorUnlocksOnInteractWithTheCardAndOpensOnTheNextEntry()
        {
            // Show 2 follows e without the card, so the door stays locked. Show 3 follows e with
            // the card, so it is unlocked but still closed. Show 4 follows walking in again, and
            // it opens.
            Assert.Equal("locked Animator IsClosed", door(2, "KeyCardDoor"));
            Assert.Equal("Animator IsClosed", door(3, "KeyCardDoor"));
            Assert.Equal("Animator IsOpened passable unshadowed", door(4, "KeyCardDoor"));
        }

        [Fact]
        public void WrongThenRightPasswordUnlocksThePasswordDoorAndRightAgainLocksIt()
        {
            // No popup appears before the password door is reached, then exactly one appears at
            // the door's position (33, 1).
            Assert.DoesNotContain("InteractionPopup (", shows.Value[5]);
            Assert.Contains("\nInteractionPopup (33.00, 1.00)", shows.Value[6]);
            Assert.Single(shows.Value[6].Split("\nInteractionPopup (")[1..]);
            Assert.Equal("Animator IsOpen", text(7, "PasswordUI"));
            Assert.Equal("TextMeshProUGUI \"Wrong password.\"", text(8, "Sentence"));
            Assert.Equal("TextMeshProUGUI \"Door unlocked.\"", text(9, "Sentence"));
            // A bare "Animator" line with no IsOpen means the dialog box has closed.
            Assert.Equal("Animator", text(10, "DialogBox"));
            Assert.Equal("Animator IsClosed", door(11, "PasswordDoor"));
            Assert.Equal("TextMeshProUGUI \"Door locked.\"", text(12, "Sentence"));
            // Entering the right password a second time locks the door again.
            Assert.Equal("locked Animator IsClosed", door(13, "PasswordDoor"));
        }

        [Fact]
        public void MasterPasswordUnlocksItsDoorThenShowsTheFullScreenImage()
        {
            Assert.Equal("TextMeshProUGUI \"Door unlocked.\"", text(14, "Sentence"));
            string image = ExampleRun.objectBlock(shows.Value[15], "FullScreenImage");
            Assert.Contains("Animator IsOpen", image);
            Assert.Contains("Image sprite=master_plan", image);
        }

        [Fact]
        public void SwitchTogglesItsDoorsLock()
        {
            Assert.Equal("TextMeshProUGUI \"Door unlocked.\"", text(16, "Sentence"));
            Assert.Equal("TextMeshProUGUI \"Door locked.\"", text(17, "Sentence"));
            Assert.Equal("locked Animator IsClosed", door(18, "SwitchDoor"));
            Assert.Equal("Animator IsOpened passable unshadowed", door(19, "SwitchDoor"));
        }

        // A door as the example builds it (0.2 s clips), with the timer manager the boot makes.
        private static DoubleDoor build(bool locked)
        {
            Play.fresh();
            TimerManagerController.create();
            DoubleDoor door = Example.Project.door("Door", 0, locked).GetComponent<DoubleDoor>();
            EngineHost.frame();
            return door;
        }

        /// <summary>
        /// Joins the names of whichever of the four animator bools are set, and adds " passable"
        /// when the leaf's collider is disabled.
        /// </summary>
        private static string state(DoorControl leaf) =>
            string.Join(" ", new[] { "IsOpening", "IsOpened", "IsClosing", "IsClosed" }.Where(leaf.GetComponent<Animator>().GetBool))
            + (leaf.GetComponent<BoxCollider2D>().enabled ? "" : " passable");

        [Fact]
        public void DoorControlHandsOverItsTimerWhenOpenAndCloseAlternate()
        {
            DoorControl leaf = build(false).GetComponentsInChildren<DoorControl>()[0];
            var states = new List<string> { state(leaf) };
            // Records the state right after the call and again after the frames, so each step adds
            // two entries.
            void step(Action call, int frames) { call?.Invoke(); states.Add(state(leaf)); EngineHost.frames(frames); states.Add(state(leaf)); }
            // Each reversal comes 0.1 s in; the stopped timer would have finished within the next 0.16 s.
            step(leaf.open, 5);
            step(leaf.close, 8);
            step(leaf.open, 8);
            step(null, 3);
            step(leaf.open, 1);
            step(leaf.close, 11);
            // Trace: closed; open leaves it opening; close turns it to closing; open turns it back
            // to opening; with no call it finishes opening and becomes passable; open on an open
            // leaf changes nothing; close makes it closing but still passable until fully closed,
            // when the collider returns.
            Assert.Equal(new[] { "IsClosed", "IsOpening", "IsOpening", "IsClosing", "IsClosing", "IsOpening", "IsOpening",
                "IsOpening", "IsOpened passable", "IsOpened passable", "IsOpened passable", "IsClosing passable", "IsClosed" }, states);
        }
    }
}
