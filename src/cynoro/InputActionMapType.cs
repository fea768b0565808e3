/*
 * Enumerates four input action map kinds: cheat, player, conversation and inventory.
 */
using cynoro.world;
using framework.core.layers.helpers;
using framework.core.layers;
using framework.core;
using UnityEngine;

namespace cynoro
{
    public enum InputActionMapType {
        CHEAT, PLAYER, CONVERSATION, INVENTORY
    }


}
