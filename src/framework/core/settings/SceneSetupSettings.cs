/*
 * Settings asset holding the boot level and game mode, loaded from a Resources folder by Get. Get
 * logs an error, requests quit and returns null when the asset cannot be loaded, so callers still
 * need a null check.
 */
using System.IO;
using UnityEngine;

using framework.gameframework;

namespace framework.core.settings {
	public class SceneSetupSettings : ScriptableObject {
		public static readonly string SCENE_SETUP_SETTINGS_RESOURCES_DIRECTORY = "Assets/Resources/";
		public static readonly string SCENE_SETUP_SETTINGS_DIRECTORY = "settings";
		public static readonly string SCENE_SETUP_SETTINGS_FILENAME = "SceneSetupSettings";
		public static readonly string SCENE_SETUP_SETTINGS_EXTENSION = ".asset";
		/// <summary>
		/// Resources.Load takes a path relative to a Resources folder and without extension, here
		/// the settings directory joined with the file name.
		/// </summary>
		public static readonly string SCENE_SETUP_SETTINGS_RESOURCE_PATH = $"{Path.Combine(SCENE_SETUP_SETTINGS_DIRECTORY, SCENE_SETUP_SETTINGS_FILENAME)}";
		/// <summary>
		/// Full project path of the same asset, including the Resources folder and the .asset
		/// extension.
		/// </summary>
		public static readonly string SCENE_SETUP_SETTINGS_ASSET_PATH = $"{Path.Combine(SCENE_SETUP_SETTINGS_RESOURCES_DIRECTORY, Path.Combine(SCENE_SETUP_SETTINGS_DIRECTORY, SCENE_SETUP_SETTINGS_FILENAME + SCENE_SETUP_SETTINGS_EXTENSION))}";

		[Header("Maps")]
		[SerializeField] private Level BootLevel;

		[Header("Game Mode")]
		[SerializeField] private GameModeBase GameMode;


		public static SceneSetupSettings Get() {
			SceneSetupSettings settings = Resources.Load<SceneSetupSettings>(SCENE_SETUP_SETTINGS_RESOURCE_PATH);
			if (settings == null) {
				Debug.LogError("Could not find SceneSetupSettings, application will quit");
				ApplicationStatus.forceQuit();
				return null;
			}
			return settings;
		}

		public Level GetBootLevel() {
			return BootLevel;
		}

		public GameModeBase GetGameMode() {
			return GameMode;
		}
    }
}
