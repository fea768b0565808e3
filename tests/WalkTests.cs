/*
 * Checks the player's walking, the slot a held item moves to, and input action-map switching. The
 * first test starts the example as a separate process, feeds it a text script, and reads positions
 * from the printed output. The other tests play the level in-process through EngineHost, using
 * startLevel, which resets shared state first.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using cynoro;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Tests {
	public class WalkTests {
		/// <summary>
		/// Reads each printed Player(Clone) (x, y) line in order. Invariant culture is used because
		/// the output writes decimals with dots.
		/// </summary>
		private static List<Vector2> positions(string output) => Regex.Matches(output, @"\nPlayer\(Clone\) \(([-\d.]+), ([-\d.]+)\)")
			.Select(m => new Vector2(float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture))).ToList();

		[Fact]
		public void WalksWithTheKeysAndStopsOnRelease() {
			// Each show adds one position: the test expects holding d for 25 frames to add 2.5 to
			// x, nothing to change after release, and holding s to lower y by 2.5.
			string output = ExampleRun.run(ExampleRun.OPENING + "; show Player(; hold d 25; wait 5; show Player(; wait 5; show Player(; hold s 25; wait 5; show Player(");
			var p = positions(output);
			Assert.Equal(4, p.Count);
			Assert.Equal(p[0].x + 2.5f, p[1].x, 1);
			Assert.Equal(p[1], p[2]);
			Assert.Equal(p[2].y - 2.5f, p[3].y, 1);
			// Searching from the last echoed show command picks the block printed after the final
			// release, where velocity must be zero.
			Assert.Contains("CurrentVelocity=(0.00, 0.00, 0.00)", ExampleRun.objectBlock(output, "Player(Clone)", output.LastIndexOf("> show")));
		}

		private static (Player, PlayerInputController) startLevel() {
			Play.fresh();
			Example.Project.setup();
			EngineHost.play(Example.Project.LEVEL);
			EngineHost.frame();
			// Without the level's opening, which would walk the player.
			Object.DestroyImmediate(GameObject.Find("ScriptedEvents"));
			EngineHost.frames(4);
			return (Object.FindObjectOfType<Player>(), Object.FindObjectOfType<PlayerInputController>());
		}

		[Fact]
		public void HeldItemGoesToTheSlotFacingTheMouse() {
			var (player, _) = startLevel();
			GameObject card = new GameObject("Card", typeof(KeyCard));
			card.transform.SetParent(player.transform);
			// Puts the card straight into the player's equipment list instead of picking it up.
			Example.Project.set(player, "player_equipment", new List<Equipment> { card.GetComponent<KeyCard>() });
			EngineHost.frame();
			card.GetComponent<KeyCard>().equip();
			Vector3 at = Object.FindObjectOfType<Camera>().WorldToScreenPoint(player.transform.position);
			// Each offset puts the mouse 300 pixels from the player's screen point; the small ±40
			// cross offsets check that the larger axis decides the slot.
			foreach (var (dx, dy, slot) in new[] { (0, 300, "SlotUP"), (0, -300, "SlotDOWN"), (-300, 40, "SlotLEFT"), (300, -40, "SlotRIGHT") }) {
				EngineHost.setMousePosition(at.x + dx, at.y + dy);
				EngineHost.frame();
				Assert.Equal(slot, card.transform.parent.name);
			}
		}

		[Fact]
		public void SwitchingMapsStopsTheHeldWalkAndUnknownMapsWarn() {
			var (player, controller) = startLevel();
			EngineHost.pressKey("d");
			EngineHost.frames(3);
			Assert.NotEqual(Vector3.zero, player.PlayerMovement.CurrentVelocity);
			controller.setInputActionMap(InputActionMapType.INVENTORY);
			EngineHost.frames(2);
			Assert.Equal("InventoryControls", controller.PlayerInput.currentActionMap.name);
			// Switching to the inventory map stops movement even though d is still held.
			Assert.Equal(Vector3.zero, player.PlayerMovement.CurrentVelocity);

			InputActionMap cheat = controller.PlayerInput.actions.FindActionMap("CheatControls");
			controller.setInputActionMap(cheat);
			Assert.Same(cheat, controller.PlayerInput.currentActionMap);
			Assert.True(cheat.enabled);

			var warnings = new List<string>();
			Application.logMessageReceived += (text, stack, type) => { if (type == LogType.Warning) warnings.Add(text); };
			// An empty asset has no maps, so switching to PLAYER cannot find PlayerControls and
			// must log exactly one warning naming it.
			controller.PlayerInput.actions = ScriptableObject.CreateInstance<InputActionAsset>();
			controller.setInputActionMap(InputActionMapType.PLAYER);
			Assert.Single(warnings);
			Assert.Contains("PlayerControls", warnings[0]);
		}
	
		[Fact]
		public void KeyboardPlayerIsFoundAndASchemeSwitchIsLogged() {
			var (_, controller) = startLevel();
			Assert.Equal(framework.core.InputDeviceType.KEYBOARD, framework.core.InputHelper.findDeviceType());
			var logs = new List<string>();
			Application.logMessageReceived += (text, stack, type) => logs.Add(text);
			controller.PlayerInput.SwitchCurrentControlScheme("Keyboard&Mouse");
			controller.PlayerInput.SwitchCurrentControlScheme("Gamepad");
			// Only the switch to Gamepad is logged, so the switch to Keyboard&Mouse produced no
			// message.
			Assert.Equal(new[] { "Controls changed! Active controls => Gamepad" }, logs);
		}
	}
}
