/*
 * Tests for the cheat console. One test runs a scripted session of the example through
 * ExampleRun.run and reads its text dump of shown objects and GUI calls; the other drives a
 * CheatManager directly against a DefaultGameMode. The scripted test cuts the output at its ">
 * show" markers to check what the console drew while open and that the pawn walks again only after
 * f1 closes it. The direct test draws the console from a ConsoleDrawer's OnGUI so that typed text
 * reaches the manager.
 */
using System.Linq;
using framework.diagnostics;
using framework.gameframework;
using framework.gameframework.actors;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CheatConsoleTests
    {
        [Fact]
        public void ConsoleRespawnsShowsHelpAndGivesBackTheControls()
        {
            string output = ExampleRun.run(ExampleRun.OPENING + "; hold d 20; press f1; type respawn_player; show PlayerController; press enter; hold d 10; show Player(Clone)"
                + "; type help; press enter; show PlayerController; press f1; hold d 10; show Player(Clone)");
            // The first and last show of each name split the output into four stretches: while
            // typing, after respawn, after help, after closing.
            int typed = output.IndexOf("> show PlayerController"), respawned = output.IndexOf("> show Player(Clone)"), help = output.LastIndexOf("> show PlayerController"), closed = output.LastIndexOf("> show Player(Clone)");

            // Before enter, the TextField at y 5 holds the typed command.
            Assert.Contains("gui: TextField (10, 5, 1900, 20) respawn_player\n", output.Substring(typed, respawned - typed));
            // Walked away, then back at the PlayerStart at (0, 0), still: the d held with the console open moves nothing.
            Assert.StartsWith("Player(Clone) (0.00, 0.00)", ExampleRun.objectBlock(output, "Player(Clone)", respawned));
            Assert.Contains("CurrentVelocity=(0.00, 0.00, 0.00)", ExampleRun.objectBlock(output, "Player(Clone)", respawned));
            // After enter the field is drawn empty again.
            Assert.Contains("gui: TextField (10, 5, 1900, 20)\n", output.Substring(respawned, help - respawned));
            string drawn = output.Substring(help, closed - help);
            var labels = drawn.Split('\n').Where(l => l.StartsWith("gui: Label ")).Select(l => l.Substring(l.IndexOf(") ") + 2));
            // Each help label reads as the command id, then " - ", then more text; only the ids
            // are compared, in the order help lists them.
            Assert.Equal(new[] { "respawn_player", "toggle_movement", "equip_flashlight", "clip", "help" }, labels.Select(l => l.Split(" - ")[0]));
            // With help's five labels drawn, the field moves down from y 5 to y 105.
            Assert.Contains("gui: TextField (10, 105, 1900, 20)", drawn);
            // f1 again: the console is gone and PlayerControls walk the pawn.
            Assert.StartsWith("Player(Clone) (1.00, 0.00)", ExampleRun.objectBlock(output, "Player(Clone)", closed));
            Assert.DoesNotContain("gui: ", output.Substring(closed));
            Assert.DoesNotContain("error: ", output);
        }

        /// <summary>
        /// CheatManager.draw has to run during OnGUI, so this component forwards its OnGUI call to
        /// it.
        /// </summary>
        private class ConsoleDrawer : MonoBehaviour
        {
            public CheatManager manager;
            private void OnGUI() => manager.draw();
        }

        /// <summary>
        /// One frame lets draw pick up the typed text before accept, and a second frame draws the
        /// console after the command ran.
        /// </summary>
        private static void enter(CheatManager manager, string line)
        {
            EngineHost.typeText(line);
            EngineHost.frame();
            manager.accept();
            EngineHost.frame();
        }

        [Fact]
        public void ALineRunsEveryCommandWhoseIdItHoldsAndUnknownTextNone()
        {
            Play.fresh();
            new GameObject("start", typeof(PlayerStart)).transform.position = new Vector3(3, 1, 0);
            var mode = ScriptableObject.CreateInstance<DefaultGameMode>();
            Example.Project.set(mode, "PawnTemplate", EngineHost.prefab("pawn", go => { go.AddComponent<DefaultPawn>(); go.AddComponent<BoxCollider2D>(); }).GetComponent<DefaultPawn>());
            GameModeController.create(mode);
            EngineHost.frames(3);
            var manager = new CheatManager(mode);
            new GameObject("console", typeof(ConsoleDrawer)).GetComponent<ConsoleDrawer>().manager = manager;
            manager.toggle();
            // accept with an empty console is expected to return without throwing, since the test
            // goes on after it.
            manager.accept();  // before anything was drawn or typed
            var pawn = mode.Pawn;
            pawn.transform.position = new Vector3(8, 0, 0);

            // "respawn player" has a space where the id has an underscore, so no command runs: the
            // pawn stays at 8, the collider stays on and only two GUI lines are drawn.
            enter(manager, "respawn player");
            Assert.Equal(new Vector3(8, 0, 0), pawn.transform.position);
            Assert.True(pawn.GetComponent<BoxCollider2D>().enabled);
            Assert.Equal(2, EngineHost.guiLines.Count);

            // The line holds both ids, so both commands run: clip turns the collider off and help
            // draws five labels, while the pawn is not moved.
            enter(manager, "clip,help");
            Assert.False(pawn.GetComponent<BoxCollider2D>().enabled);
            Assert.Equal(5, EngineHost.guiLines.Count(l => l.StartsWith("Label")));
            Assert.Equal(new Vector3(8, 0, 0), pawn.transform.position);
        }
    }
}
