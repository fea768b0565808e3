/*
 * Enumerates twelve tilemap roles from NONE through FLOOR_DECAL, covering floor, wall, obstacle,
 * interactable, foreground and ceiling layers.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

namespace cynoro.world
{
    public enum TilemapType
    {
        NONE,
        FLOOR,
        WALL,
        OBSTACLE_LOW,
        FOREGROUND,
        OUTSIDE_WORLD,
        CEILING,
        FOREGROUND_NOLIGHT,
        OBSTACLE_HIGH,
        INTERACTABLE_LOW,
        INTERACTABLE_HIGH,
        FLOOR_DECAL
    }
}
