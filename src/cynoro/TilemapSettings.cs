using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using cynoro.world;

namespace cynoro
{
    /// <summary>
    /// How the world treats the tilemap layer of one type.
    /// </summary>
    [Serializable]
    public class TilemapSetting
    {
        public TilemapType Type;
        public bool HasEdgePool;
    }

    /// <summary>
    /// The settings of the tilemap layers, loaded from TILEMAP_SETTINGS_RESOURCE_PATH.
    /// </summary>
    public class TilemapSettings : ScriptableObject
    {
        public static readonly string TILEMAP_SETTINGS_DIRECTORY = "settings";
        public static readonly string TILEMAP_SETTINGS_FILENAME = "TilemapSettings";
        /// <summary>
        /// Resources.Load takes a path relative to a Resources folder and without an extension,
        /// e.g. settings/TilemapSettings.
        /// </summary>
        public static readonly string TILEMAP_SETTINGS_RESOURCE_PATH = $"{Path.Combine(TILEMAP_SETTINGS_DIRECTORY, TILEMAP_SETTINGS_FILENAME)}";

        [SerializeField] private List<TilemapSetting> Settings;

        /// <summary>
        /// The first setting listed for type; a type not listed gets a setting of that type
        /// without an edge pool.
        /// </summary>
        public TilemapSetting getSetting(TilemapType type)
        {
            TilemapSetting setting = Settings.Find(s => s.Type == type);
            if (setting == null)
            {
                setting = new TilemapSetting { Type = type, HasEdgePool = false };
            }

            return setting;
        }
    }
}
