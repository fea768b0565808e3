/*
 * Contract for a HUD item that exposes its HUDItemController through a read-only Control property.
 */
using UnityEngine;

namespace framework.ui.huditems
{
    public interface IHUDItem
    {
        HUDItemController Control { get; }
    }
}
