/*
 * Holds the World for a scene. An actor made through create gets its World immediately, so its
 * Start finds world set and skips building one. An actor placed in the scene builds its World in
 * Start from every Tilemap under the first Grid found.
 */
using framework.core;
using framework.utilities.patterns.factories;
using UnityEngine;

namespace cynoro.world {
    public class WorldActor : MonoBehaviour {
        [SerializeField] private TilemapSettings TilemapSettings;
        private World world;

        protected void Start() {
            if(world == null) {
                Grid grid = findGrid();

                if(grid == null) {
                    return;
                }

                IWorldInformation[] info = new IWorldInformation[] {
                    new TilemapWorldInformation(grid.GetComponentsInChildren<UnityEngine.Tilemaps.Tilemap>())
                };

                world = new World(info, TilemapSettings);
            }
        }

        public World getWorld() { return world; }

        /// <summary>
        /// With no Grid present, this logs an error, requests a forced quit and returns null, so
        /// Start leaves world unset.
        /// </summary>
        private Grid findGrid() {
            Grid grid = Object.FindObjectOfType<Grid>();

            if(grid == null) {
                Debug.LogError("Grid was not setup correctly, closing application");
                ApplicationStatus.forceQuit();
                return null;
            }

            return grid;
        }

        /// <summary>
        /// If any WorldActor already exists, that actor is returned as is and the given information
        /// and settings are ignored.
        /// </summary>
        public static WorldActor create(IWorldInformation[] information, TilemapSettings settings) {
            WorldActor actor = Object.FindObjectOfType<WorldActor>();
            if(actor != null) { return actor; }

            actor = ObjectFactory.create<WorldActor>("world_actor");
            actor.world = new World(information, settings);
            actor.TilemapSettings = settings;

            return actor;
        }
    }
}
