/*
 * A HUD with no behaviour beyond the base class.
 */
using framework.ui.huditems;
using UnityEngine;

namespace framework.ui.hud {
    public class ToolTipHUD : HUD { }
}
