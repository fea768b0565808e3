/*
 * A game mode that adds nothing to the GameModeBase behaviour it inherits.
 */
using UnityEngine;
using UnityEngine.UI;

namespace framework.gameframework 
{
    public class DefaultGameMode : GameModeBase
    {
    }
}
