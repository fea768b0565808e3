/*
 * Enumerates five reference points: the closest or furthest point, or a bounding box's minimum,
 * maximum or center.
 */
using UnityEngine;
using framework.core.layers;
using framework.core;
using UnityEngine.Tilemaps;
using cynoro.world;
using framework.components.trigger;

namespace cynoro
{
    public enum DisableShadowOver {
        CLOSEST_POINT, FURTHEST_POINT, AABB_MIN, AABB_MAX, AABB_CENTER
    }
}
