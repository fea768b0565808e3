using System.IO;
using UnityEngine;

namespace framework.core.settings {
	public class DiagnosticsSettings : ScriptableObject {
		public static readonly string DIAGNOSTIC_SETTINGS_DIRECTORY = "settings";
		public static readonly string DIAGNOSTIC_SETTINGS_FILENAME = "DiagnosticsSettings";
		/// <summary>
		/// Resources.Load takes a path relative to a Resources folder and without an extension,
		/// e.g. settings/DiagnosticsSettings.
		/// </summary>
		public static readonly string DIAGNOSTIC_SETTINGS_RESOURCE_PATH = $"{Path.Combine(DIAGNOSTIC_SETTINGS_DIRECTORY, DIAGNOSTIC_SETTINGS_FILENAME)}";
	}
}
