using UnityEngine;
using framework.gameframework.actors.controllers;

namespace framework.gameframework.actors
{
    public class DefaultPawn : Pawn
    {

    }

    /// <summary>
    /// OwningController is assigned by PawnController.possess when this pawn is possessed.
    /// </summary>
    public abstract class Pawn : MonoBehaviour
    {
        private Controller owning_controller = null;
        public Controller OwningController { get => owning_controller; set => owning_controller = value; }
    }
}
