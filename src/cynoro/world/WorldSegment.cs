/*
 * Holds one tilemap setting and a map built from a segment description. Type and Name both come
 * from the setting's type, and an edge pool over the map is created only when the setting asks for
 * one.
 */
using UnityEngine;

namespace cynoro.world
{
    public class WorldSegment : IWorldSegment
    {
        TilemapSetting tilemap_setting;
        Map map;

        public int Type => (int)tilemap_setting.Type;

        public string Name => tilemap_setting.Type.ToString();


        public EdgePool EdgePool { get; private set; }


        public WorldSegment(IWorldSegmentInformation info, TilemapSetting setting)
        {
            if (info.identifier == null)
            {
                Debug.LogWarning("No tilemap ID was found, this one will be ignored and disabled: " + info.gameObject.name, info.gameObject);
                // An early return leaves the setting, map and edge pool unset.
                return;
            }

            this.tilemap_setting = setting;
            map = new Map(info.mapInformation);

            // Otherwise EdgePool stays null.
            if (tilemap_setting.HasEdgePool) EdgePool = new EdgePool(map);

        }
        ~WorldSegment() { }

    }
}
