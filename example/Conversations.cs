// The level's and the viewport's part for the persons, conversations and their triggers, the opening scripted event sequence, the dialog box and the full-screen image.
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using cynoro;

namespace Example {
	public static partial class Project {
		// The dialog box (DialogManagerController and its handle beside their UI) and the full-screen image.
		private static void viewportConversations(GameObject viewport) {
			GameObject box = child(viewport, "DialogBox", Vector3.zero, typeof(Animator));
			Image image(string name, string art) {
				Image i = child(box, name, Vector3.zero, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
				i.sprite = sprite(art);
				return i;
			}
			TMP_Text text(string name) => child(box, name, Vector3.zero, typeof(RectTransform), typeof(TextMeshProUGUI)).GetComponent<TMP_Text>();
			GameObject manager = child(viewport, "DialogManager", Vector3.zero, typeof(DialogManagerController), typeof(DialogManagerHandle));
			DialogManagerController controller = manager.GetComponent<DialogManagerController>();
			set(controller, "TextSpeed", 50f);
			set(controller, "DialogContainerLeft", image("ContainerLeft", "box_left"));
			set(controller, "DialogContainerRight", image("ContainerRight", "box_right"));
			set(controller, "DialogContainerMiddle", image("ContainerMiddle", "box_middle"));
			set(controller, "PersonImageField", image("PersonImage", "nobody"));
			set(controller, "PersonNameField", text("PersonName"));
			set(controller, "SentanceField", text("Sentence"));
			set(controller, "Animator", box.GetComponent<Animator>());
			GameObject full = child(viewport, "FullScreenImage", Vector3.zero, typeof(Animator), typeof(RectTransform), typeof(Image), typeof(FullScreenImageUI));
			set(full.GetComponent<FullScreenImageUI>(), "Image", full.GetComponent<Image>());
			set(full.GetComponent<FullScreenImageUI>(), "Animator", full.GetComponent<Animator>());
		}

		// The conversations, the opening sequence (children of `events`, the level's ScriptedEvents), the
		// conversation triggers and the scripted event trigger.
		private static void levelConversations(GameObject events) {
			Person person(string name) => asset<Person>(name, p => {
				p.Name = name;
				p.DisplayImage = sprite(name.ToLowerInvariant());
				p.Container = asset<ConversationContainer>(name + "Box", c => c.ImageLeft = sprite(name.ToLowerInvariant() + "_box"));
			});
			ConversationElement line(int order, string sentence) => asset<ConversationElement>("Line" + order, e => { e.Order = order; e.Sentance = sentence; });
			Person kim = person("Kim"), voice = person("Voice");
			Monologue monologue = asset<Monologue>("Monologue", m => {
				m.Person = kim;
				m.Elements = new[] { line(3, "Better find out."), line(1, "Where am I?"), line(2, "It is dark.") };
			});
			Dialogue dialogue = asset<Dialogue>("Dialogue", d => {
				d.PersonA = kim;
				d.ElementsPersonA = new[] { line(3, "Who's there?"), line(1, "Hello?") };
				d.PersonB = voice;
				d.ElementsPersonB = new[] { line(4, "A friend."), line(2, "Over here.") };
			});

			PointOfInterest point(string name, Vector3 at) => place(name, at, typeof(PointOfInterest)).GetComponent<PointOfInterest>();
			T step<T>(GameObject parent, string name) where T : ScriptedEvent => child(parent, name, Vector3.zero, typeof(T)).GetComponent<T>();
			step<DisableInput>(events, "DisableInput");
			MovePlayerTo move = step<MovePlayerTo>(events, "MovePlayerTo");
			set(move, "Target", point("OpeningPoint", new Vector3(2, 0, 0)));
			set(move, "AcceptanceRadius", 0.05f);
			set(step<StartMonologue>(events, "StartMonologue"), "monologue", monologue);
			SpawnActor spawn = step<SpawnActor>(events, "SpawnActor");
			set(spawn, "Prefab", EngineHost.prefab("Stranger", go => go.AddComponent<SpriteRenderer>().sprite = sprite("stranger")));
			set(spawn, "SpawnLocation", point("SpawnPoint", new Vector3(2, 3, 0)));
			set(spawn, "Delay", 1f);
			step<EnableInput>(events, "EnableInput");

			set(box(place("MonologueTrigger", new Vector3(5, 2.5f, 0), typeof(MonologueTrigger)), new Vector2(1, 1), true).GetComponent<MonologueTrigger>(), "monologue", monologue);
			set(box(place("DialogueTrigger", new Vector3(8, 2.5f, 0), typeof(DialogueTrigger)), new Vector2(1, 1), true).GetComponent<DialogueTrigger>(), "dialogue", dialogue);
			GameObject trigger = place("ScriptedEventTrigger", new Vector3(11, -2.5f, 0), typeof(ScriptedEventTrigger), typeof(Sequence));
			box(trigger, new Vector2(1, 1), true);
			set(step<StartDialogue>(trigger, "StartDialogue"), "dialogue", dialogue);
			set(step<ShowFullScreenImage>(trigger, "ShowFullScreenImage"), "Image", sprite("memory"));
		}
	}
}
