// The level's and the viewport's part for the doors, their locks and the password panel.
using UnityEngine;

namespace Example {
	public static partial class Project {
		private static void viewportDoors(GameObject viewport) {
		}
		private static void levelDoors() {
		}
	}
}
