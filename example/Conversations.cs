// The level's and the viewport's part for the persons, conversations and their triggers, the opening scripted event sequence, the dialog box and the full-screen image.
using UnityEngine;

namespace Example {
	public static partial class Project {
		private static void viewportConversations(GameObject viewport) {
		}
		private static void levelConversations(GameObject events) {
		}
	}
}
