// The level's and the viewport's part for the doors, their locks and the password panel.
using TMPro;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using cynoro;
using framework.components.trigger;

namespace Example {
	public static partial class Project {
		public const string PASSWORD = "Cynoro";

		// The password panel (Animator IsOpen) with its input field; one panel serves every password lock.
		private static void viewportDoors(GameObject viewport) {
			GameObject panel = child(viewport, "PasswordUI", Vector3.zero, typeof(Animator), typeof(PasswordUI));
			PasswordUI ui = panel.GetComponent<PasswordUI>();
			set(ui, "Password", PASSWORD);
			set(ui, "Animator", panel.GetComponent<Animator>());
			set(ui, "InputField", child(panel, "PasswordField", Vector3.zero, typeof(RectTransform), typeof(TMP_InputField)).GetComponent<TMP_InputField>());
		}

		// Doors across the corridor at x 24 (unlocked), 29 (key card, its card at 27), 33 (password),
		// 37 (master password) and 42 (electronic, its switch at 40).
		private static void levelDoors() {
			Person terminal = asset<Person>("Terminal", p => {
				p.Name = "Terminal";
				p.DisplayImage = sprite("terminal");
				p.Container = asset<ConversationContainer>("TerminalBox", c => c.ImageLeft = sprite("terminal_box"));
			});
			Monologue say(string name, string sentence) => asset<Monologue>(name, m => {
				m.Person = terminal;
				m.Elements = new[] { asset<ConversationElement>(name + "Line", e => { e.Order = 1; e.Sentance = sentence; }) };
			});
			Monologue locked = say("LockedText", "Door locked."), unlocked = say("UnlockedText", "Door unlocked."), failed = say("FailedText", "Wrong password.");

			door("UnlockedDoor", 24, false);

			DoorKey key = asset<DoorKey>("DoorKey");
			equipmentPickUp("KeyCard", item<KeyCard>("KeyCard", (go, card) => set(card, "DoorKey", key)), new Vector3(27, 0, 0));
			set(door("KeyCardDoor", 29, true, typeof(KeyCardDoorLock)).GetComponent<KeyCardDoorLock>(), "DoorKey", key);

			void password(GameObject go) {
				PasswordDoorLock lockScript = go.GetComponent<PasswordDoorLock>();
				set(lockScript, "ConfirmationTextLocked", locked);
				set(lockScript, "ConfirmationTextUnlocked", unlocked);
				set(lockScript, "FailedPasswordText", failed);
				set(lockScript, "InteractionPopup", popup(go));
				set(lockScript, "DoubleDoor", go.GetComponent<DoubleDoor>());
			}
			password(door("PasswordDoor", 33, true, typeof(PasswordDoorLock)));
			GameObject master = door("MasterPasswordDoor", 37, true, typeof(MasterPasswordDoorLock));
			password(master);
			set(master.GetComponent<ShowFullScreenImage>(), "Image", sprite("master_plan"));

			GameObject lockSwitch = place("LockSwitch", new Vector3(40, 0, 0), typeof(SpriteRenderer), typeof(TriggerOverlapCollector), typeof(ElectronicDoorLockSwitch));
			lockSwitch.GetComponent<SpriteRenderer>().sprite = sprite("LockSwitch");
			box(lockSwitch, Vector2.one, true);
			ElectronicDoorLockSwitch control = lockSwitch.GetComponent<ElectronicDoorLockSwitch>();
			set(control, "ConfirmationTextLocked", locked);
			set(control, "ConfirmationTextUnlocked", unlocked);
			set(control, "InteractionPopup", popup(lockSwitch));
			set(control, "DoubleDoor", door("SwitchDoor", 42, true, typeof(ElectronicDoorLock)).GetComponent<DoubleDoor>());
		}

		// A double door across the corridor: the doorway trigger, its shadow caster, and the two leaves
		// (Animator, BoxCollider2D, 0.2 s Open/Close clips) above and below the lane.
		public static GameObject door(string name, float x, bool locked, params System.Type[] locks) {
			GameObject go = place(name, new Vector3(x, 0, 0), typeof(DoubleDoor), typeof(ShadowCaster2D));
			box(go, new Vector2(1, 9), true);
			foreach (System.Type type in locks) go.AddComponent(type);
			DoubleDoor door = go.GetComponent<DoubleDoor>();
			set(door, "Locked", locked);
			set(door, "ShadowCaster", go.GetComponent<ShadowCaster2D>());
			DoorControl leaf(string side, float y) {
				GameObject l = child(go, name + side, new Vector3(0, y, 0), typeof(SpriteRenderer), typeof(Animator), typeof(DoorControl));
				l.GetComponent<SpriteRenderer>().sprite = sprite("door_leaf");
				box(l, new Vector2(0.5f, 4.5f), false);
				set(l.GetComponent<DoorControl>(), "OpenDoor", new AnimationClip { name = "OpenDoor", length = 0.2f });
				set(l.GetComponent<DoorControl>(), "CloseDoor", new AnimationClip { name = "CloseDoor", length = 0.2f });
				return l.GetComponent<DoorControl>();
			}
			set(door, "Left", leaf("Left", 2.25f));
			set(door, "Right", leaf("Right", -2.25f));
			return go;
		}

		// The interaction popup above an interactable, shown while the player is in range.
		private static Transform popup(GameObject go) {
			GameObject popup = child(go, "InteractionPopup", Vector3.up, typeof(SpriteRenderer));
			popup.GetComponent<SpriteRenderer>().sprite = sprite("InteractionPopup");
			return popup.transform;
		}
	}
}
