/*
 * Startup tests. Two scripted runs, one starting from the boot scene and one from the level scene,
 * are checked by assertStarted: the managers and spawned objects exist, each exists once, and no
 * error was printed. Direct tests then check three things: the quit paths when scene setup
 * settings, tilemap settings or a proper grid are missing; EdgePool's merged edges for a small L
 * of wall tiles; and World disabling unidentified and duplicate tilemaps.
 */
using System.Collections.Generic;
using System.Linq;
using cynoro;
using cynoro.world;
using UnityEngine;
using UnityEngine.Tilemaps;
using Xunit;

namespace Tests {
	public class StartTests {
		private static void assertStarted(string output) {
			foreach (string made in new[] { "timer_manager_controller", "camera_manager_controller", "level_manager_controller", "event_bus_controller", "game_mode_controller", "cheat_manager_controller", "Camera(Clone)", "PlayerController(Clone)", "Viewport(Clone)", "world_actor" }) {
				// An object counts as present when its block header, the name followed by " (",
				// starts a line.
				Assert.Contains("\n" + made + " (", output);
			}
			// The player and its start are printed at the origin in the Level scene.
			Assert.Contains("Player(Clone) (0.00, 0.00) [Level]", output);
			Assert.Contains("PlayerStart (0.00, 0.00) [Level]", output);
			// Each exists once: neither the boot scene nor the level was loaded twice.
			foreach (string single in new[] { "BootSequence", "GameManager", "PlayerStart", "Player(Clone)" }) {
				// Splitting on the header and dropping the first piece leaves one piece per copy,
				// so exactly one copy must exist.
				Assert.Single(output.Split("\n" + single + " (")[1..]);
			}
			Assert.DoesNotContain("error:", output);
		}

		[Fact]
		public void StartsFromBootAndLoadsTheLevel() {
			string output = ExampleRun.run("wait 2; show");
			assertStarted(output);
			Assert.Contains("BootSequence (0.00, 0.00) [Boot]", output);
		}

		[Fact]
		public void StartsFromTheLevelSceneAsTheEditorDoes() {
			// The second argument makes the run start from the Level scene instead of Boot.
			string output = ExampleRun.run("wait 2; show", "Level");
			assertStarted(output);
			Assert.Contains("BootSequence (0.00, 0.00) [Boot]", output);
		}

		[Fact]
		public void MissingSettingsLogAndQuit() {
			Play.fresh();
			var errors = new List<string>();
			Application.logMessageReceived += (text, stack, type) => { if (type == LogType.Error) errors.Add(text); };
			// The Boot scene builds nothing and no settings resource is registered.
			EngineHost.registerScene("Boot", () => { });
			EngineHost.play("Boot");
			Assert.True(EngineHost.quitRequested);
			Assert.Contains("Could not find SceneSetupSettings, application will quit", errors);

			Play.fresh();
			errors.Clear();
			Application.logMessageReceived += (text, stack, type) => { if (type == LogType.Error) errors.Add(text); };
			var mode = ScriptableObject.CreateInstance<GameMode>();
			// hasBegunPlay is non-public and is reached by reflection; the same method info is
			// reused on the same mode after each fresh start.
			var begin = typeof(GameMode).GetMethod("hasBegunPlay", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			begin.Invoke(mode, null);
			Assert.Contains("No tilemap settings found, quiting application", errors);
			Assert.True(EngineHost.quitRequested);

			Play.fresh();
			errors.Clear();
			Application.logMessageReceived += (text, stack, type) => { if (type == LogType.Error) errors.Add(text); };
			// An empty TilemapSettings gets past the settings check, and the missing grid then
			// causes the quit.
			EngineHost.registerResource(TilemapSettings.TILEMAP_SETTINGS_RESOURCE_PATH, ScriptableObject.CreateInstance<TilemapSettings>());
			begin.Invoke(mode, null);
			Assert.Contains("Grid was not setup correctly, closing application", errors);
			Assert.True(EngineHost.quitRequested);
		}

		/// <summary>
		/// A null type leaves the map without an identifier component; every listed cell gets the
		/// same Tile.
		/// </summary>
		private static Tilemap tilemap(GameObject grid, TilemapType? type, params (int x, int y)[] cells) {
			GameObject go = new GameObject("map", typeof(Tilemap));
			go.transform.SetParent(grid.transform);
			if (type.HasValue) Example.Project.set(go.AddComponent<TilemapIdentifierComponent>(), "UniqueIdentifier", type.Value);
			Tile tile = ScriptableObject.CreateInstance<Tile>();
			Tilemap map = go.GetComponent<Tilemap>();
			foreach (var (x, y) in cells) map.SetTile(new Vector3Int(x, y, 0), tile);
			return map;
		}

		[Fact]
		public void EdgePoolMergesRunsWithOutwardNormalsAtTheOrigin() {
			Play.fresh();
			GameObject grid = new GameObject("Grid", typeof(Grid));
			// An L of three cells whose lowest-left cell is (2, 3).
			Tilemap map = tilemap(grid, TilemapType.WALL, (2, 3), (3, 3), (2, 4));
			// For cells (2, 3), (3, 3) and (2, 4), the bottom run merges into one edge from (2, 3)
			// to (4, 3) and the left run into one edge from (2, 5) to (2, 3); the edges go round
			// counterclockwise with outward normals.
			var pool = new EdgePool(new Map(new TilemapMapInformation(map)));
			var edges = pool.Edges.Select(e => (e.start, e.end, e.normal)).ToList();
			var expected = new[] {
				(new Vector2(2, 5), new Vector2(2, 3), Vector2.left),
				(new Vector2(4, 3), new Vector2(4, 4), Vector2.right),
				(new Vector2(3, 4), new Vector2(3, 5), Vector2.right),
				(new Vector2(2, 3), new Vector2(4, 3), Vector2.down),
				(new Vector2(4, 4), new Vector2(3, 4), Vector2.up),
				(new Vector2(3, 5), new Vector2(2, 5), Vector2.up),
			};
			// The same count plus each expected edge being present means exactly these six edges,
			// in any order.
			Assert.Equal(expected.Length, edges.Count);
			foreach (var edge in expected) Assert.Contains(edge, edges);
		}

		[Fact]
		public void WorldDisablesUnidentifiedAndDuplicateTilemaps() {
			Play.fresh();
			var warnings = new List<string>();
			Application.logMessageReceived += (text, stack, type) => { if (type == LogType.Warning) warnings.Add(text); };
			GameObject grid = new GameObject("Grid", typeof(Grid));
			Tilemap floor = tilemap(grid, TilemapType.FLOOR, (0, 0));
			Tilemap second = tilemap(grid, TilemapType.FLOOR, (1, 0));
			Tilemap unnamed = tilemap(grid, null, (2, 0));
			var settings = ScriptableObject.CreateInstance<TilemapSettings>();
			// One world information built from all three maps gives a single segment; the first
			// FLOOR map stays active, while the second FLOOR map and the unidentified map are
			// disabled with warnings.
			var world = new World(new IWorldInformation[] { new TilemapWorldInformation(grid.GetComponentsInChildren<Tilemap>()) }, settings);
			Assert.Single(world.Cast<IWorldSegment>());
			Assert.True(floor.gameObject.activeSelf);
			Assert.False(second.gameObject.activeSelf);
			Assert.False(unnamed.gameObject.activeSelf);
			Assert.Contains("Duplicate tilemap ID was found: FLOOR, this is currently not supported.", warnings);
			Assert.Contains("No tilemap ID was found, this one will be ignored and disabled: map", warnings);
		}
	}
}
