/*
 * Tests for the conversation system. Two scripted runs of the example check the monologue, the
 * dialogue, the spawned actor and the scripted event through the text dump, and one test checks
 * ConversationElementComparer directly. The texts helper pulls the TextMeshProUGUI text shown
 * under each dump of a named object, in the order they appear.
 */
using System.Linq;
using System.Text.RegularExpressions;
using cynoro;
using Xunit;

namespace Tests
{
    public class ConversationTests
    {
        /// <summary>
        /// Matches a line that starts with the name and " (", followed by a line with its quoted
        /// TextMeshProUGUI text. The texts are joined with "|", so a block with empty text leaves
        /// an empty field.
        /// </summary>
        private static string texts(string output, string name) =>
            string.Join("|", Regex.Matches(output, "\n" + name + " \\(.*\n    TextMeshProUGUI \"(.*)\"").Select(m => m.Groups[1].Value));

        [Fact]
        public void OpeningMovesPlaysMonologueSpawnsActorAndGivesInputBack()
        {
            string output = ExampleRun.run("wait 30; show Player(; show Sentence; hold d 10; show Player(; "
                + "press space; wait 12; show Sentence; press space; press space; show DialogBox; show Stranger; wait 50; show Stranger; hold d 10; show Player(");
            // Positions of the player's pawn, one for each "show Player(" in order.
            string[] players = Regex.Matches(output, @"Player\(Clone\) \(([-\d.]+, [-\d.]+)\)").Select(m => m.Groups[1].Value).ToArray();
            // The first two show x 2 although d was held in between, so input is withheld during
            // the monologue. After the dialogue closes, holding d moves the pawn to x 3.
            Assert.Equal(new[] { "2.00, 0.00", "2.00, 0.00", "3.00, 0.00" }, players);
            string[] sentences = texts(output, "Sentence").Split('|');
            // After 30 frames the first sentence is still being typed: a non-empty prefix of
            // "Where am I?" that is shorter than the whole.
            Assert.True(sentences[0].Length > 0 && sentences[0].Length < 11 && "Where am I?".StartsWith(sentences[0]), sentences[0]);
            Assert.Equal("It is dark.", sentences[1]);
            Assert.DoesNotContain("IsOpen", ExampleRun.objectBlock(output, "DialogBox"));
            // One stretch for each "show Stranger", cut off at the next command.
            string[] strangers = output.Split("> show Stranger").Skip(1).Select(s => s.Split("\n> ")[0]).ToArray();
            Assert.DoesNotContain("Stranger(Clone)", strangers[0]);
            // The Stranger is missing at the first show and is at (2, 3) after the 50 frame wait.
            Assert.Contains("Stranger(Clone) (2.00, 3.00)", strangers[1]);
            Assert.DoesNotContain("error:", output);
        }

        [Fact]
        public void TriggersPlayMonologueAndDialogueInOrderThenTheScriptedEvent()
        {
            string output = ExampleRun.run(ExampleRun.OPENING + "; hold d 30; hold w 18; show Sentence; wait 15; show Sentence; "
                + "hold s 5; show Player(; press space; press space; press space; hold s 15; show Player(; "
                + "hold d 30; hold w 25; show PersonName; press space; show PersonName; press space; show PersonName; press space; show PersonName; wait 12; show Sentence; press space; "
                + "hold s 42; hold d 30; press space; press space; press space; press space; show FullScreen; show ScriptedEventTrigger; wait 260; show PersonName");
            string[] sentences = texts(output, "Sentence").Split('|');
            Assert.True(sentences[0].Length < 11 && "Where am I?".StartsWith(sentences[0]), sentences[0]);
            // sentences[1..] skips the partly typed first sentence and leaves the two sentences
            // shown in full.
            Assert.Equal(new[] { "Where am I?", "A friend." }, sentences[1..]);
            string[] players = Regex.Matches(output, @"Player\(Clone\) \(([-\d.]+, [-\d.]+)\)").Select(m => m.Groups[1].Value).ToArray();
            // Holding s for 15 frames more takes the pawn from y 1.60 down to y 0.10.
            Assert.Equal(new[] { "5.00, 1.60", "5.00, 0.10" }, players);
            // The final empty field comes from a PersonName show with empty text.
            Assert.Equal("Kim|Voice|Kim|Voice|", texts(output, "PersonName"));
            Assert.Matches("FullScreenImage .*\n    Animator IsOpen\n    Image sprite=memory", output);
            // An empty block means that by this show the trigger no longer has a dump.
            Assert.Equal("", ExampleRun.objectBlock(output, "ScriptedEventTrigger", output.IndexOf("> show ScriptedEventTrigger")));
        }

        [Fact]
        public void ElementsSortByOrderWithNullsLast()
        {
            // Makes a ConversationElement asset named after its order, with Order set.
            ConversationElement line(int order) => Example.Project.asset<ConversationElement>("Line" + order, e => e.Order = order);
            ConversationElement first = line(1), second = line(2);
            var elements = new[] { null, second, null, first };
            // The comparer puts the lower Order first and pushes nulls to the end.
            System.Array.Sort(elements, new ConversationElementComparer());
            Assert.Equal(new[] { first, second, null, null }, elements);
        }
    }
}
