/*
 * Builds the world's segments from tilemap information and lets callers enumerate them. The
 * constructor quits the application when given no information. Otherwise generateWorld walks every
 * segment description inside every information object. It disables and skips descriptions with no
 * identifier, or whose identifier matches a segment already added. Each remaining description is
 * paired with the tilemap setting for its identifier.
 */
using framework.utilities;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace cynoro.world
{
    public class World : IWorld, IEnumerable
    {
        List<IWorldSegment> world_segments;

        public World(IWorldInformation[] information, TilemapSettings settings)
        {
            if (information.Length == 0)
            {
                Debug.LogError("No tilemaps found, stopping application.");
                framework.core.ApplicationStatus.forceQuit();
                // Returning here leaves world_segments unassigned.
                return;
            }
            generateWorld(information, settings);
        }
        ~World() { }

        void generateWorld(IWorldInformation[] information, TilemapSettings settings)
        {
            world_segments = new List<IWorldSegment>();

            foreach (IWorldInformation worldInformation in information)
            {
                foreach(IWorldSegmentInformation segmentInformation in worldInformation)
                {
                    TilemapIdentifierComponent tilemapIdentifier = segmentInformation.identifier;
                    
                    if (tilemapIdentifier == null)
                    {
                        segmentInformation.gameObject.SetActive(false);
                        Debug.LogWarning($"No tilemap ID was found, this one will be ignored and disabled: {segmentInformation.gameObject.name}", segmentInformation.gameObject);
                        continue;
                    }

                    // Matching is by Type, across all information objects. The first description
                    // seen for an identifier is kept, and later ones with the same value are
                    // disabled.
                    if (world_segments.Find((IWorldSegment s) => s.Type == (int)tilemapIdentifier.TilemapIdentifier) != null)
                    {
                        segmentInformation.gameObject.SetActive(false);
                        Debug.LogWarning($"Duplicate tilemap ID was found: {tilemapIdentifier.TilemapIdentifier.ToString()}, this is currently not supported.");
                        continue;
                    }

                    world_segments.Add(new WorldSegment(segmentInformation, settings.getSetting(tilemapIdentifier.TilemapIdentifier)));
                }
            }
        }
        public IEnumerator GetEnumerator()
        {
            // The enumerator walks an array copy, not the live list.
            return new Enumerator<IWorldSegment>(world_segments.ToArray());
        }
    }
}
