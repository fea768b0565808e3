using UnityEngine;
using UnityEngine.Tilemaps;
using framework.core;
using framework.gameframework;
using framework.core.settings;

namespace cynoro {
  [CreateAssetMenu(fileName ="NewGameMode", menuName = "Scriptable Objects/GameFramework/Game Mode")]
  public class GameMode : GameModeBase {
    private world.WorldActor world_actor;

    /// <summary>
    /// We can setup the world here. Ideally all scripts that we need to setup in the world should be placed here. This will
    /// remove the need of overriding the world for each instance since every game mode holds its own configuration.
    /// </summary>
    protected override void hasBegunPlay() {
      base.hasBegunPlay();
      
      // Tilemap settings are required; a missing asset quits the application in setupWorld.
      TilemapSettings tilemap_settings = Resources.Load<TilemapSettings>(TilemapSettings.TILEMAP_SETTINGS_RESOURCE_PATH);
      DiagnosticsSettings settings = Resources.Load<DiagnosticsSettings>(DiagnosticsSettings.DIAGNOSTIC_SETTINGS_RESOURCE_PATH);
      setupWorld(tilemap_settings);
    }

    private void setupWorld(TilemapSettings settings) {
      if(settings == null) {
        Debug.LogError("No tilemap settings found, quiting application");
        ApplicationStatus.forceQuit();
        return;
      }

      // findGrid already quits when no Grid exists; this return only stops setup.
      Grid grid = findGrid();
      if (grid == null) {
        return;
      }

      world.IWorldInformation[] information = new world.IWorldInformation[] {
        new world.TilemapWorldInformation(grid.GetComponentsInChildren<Tilemap>()),
      };

      world_actor = world.WorldActor.create(information, settings);
    }

    private Grid findGrid() {
      Grid grid = FindObjectOfType<Grid>();
      if(grid == null) {
        Debug.LogError("Grid was not setup correctly, closing application");
        ApplicationStatus.forceQuit();
        return null;
      }

      return grid;
    }
  }
}
