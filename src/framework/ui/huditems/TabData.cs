using System;
using UnityEngine;
using UnityEngine.UI;

using framework.ui.huditems;

namespace framework.ui.huditems {
    /// <summary>
    /// Container for tab content
    /// </summary>
    [System.Serializable]
    public class TabData {
        /// <summary>
        /// The name of the tab
        /// </summary>
        public string Name;

        /// <summary>
        /// The tool tip
        /// </summary>
        public string ToolTip;

        /// <summary>
        /// The icon for the tab
        /// </summary>
        public Texture2D Icon;
    }
}
