using framework.components;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace framework.ui
{
    /// <summary>
    /// Displays Tooltip information
    /// </summary>
    [RequireComponent(typeof(LayoutElement))]
    [RequireComponent(typeof(ToolTipTextUpdater))]
    public class ToolTip : AbstractToolTip
    {
        public TextMeshProUGUI Header
        {
            get { return HeaderField; }
        }

        public TextMeshProUGUI Content
        {
            get { return ContentField; }
        }

        public LayoutElement LayoutElement
        {
            get { return layout_element; }
        }

        /// <summary>
        /// This is a character count, compared with a strict greater-than, so text exactly at the
        /// limit does not wrap.
        /// </summary>
        public int WrapLimit
        {
            get { return CharacterWrapLimit; }
        }

        /// <summary>
        /// The TextMeshPro wrapper for the header
        /// </summary>
        [SerializeField] private TextMeshProUGUI HeaderField;

        /// <summary>
        /// The TextMeshPro wrapper for the content
        /// </summary>
        [SerializeField] private TextMeshProUGUI ContentField;

        /// <summary>
        /// The length of a text message that should be wrapped
        /// </summary>
        [SerializeField] private int CharacterWrapLimit;
        private LayoutElement layout_element;

        /// <summary>
        /// The Tool Tip implementation of text updater
        /// </summary>
        private ToolTipTextUpdater text_updater;

        /// <summary>
        /// Sets up the Tool tip
        /// </summary>
        protected override void Awake()
        {
            // The base tooltip setup runs before this class fetches its own components.
            base.Awake();
            // The RequireComponent attributes on this class ensure both components exist, so
            // refresh can rely on the layout element being present.
            this.layout_element = getRequiredComponent<LayoutElement>();
            this.text_updater   = getRequiredComponent<ToolTipTextUpdater>();
        }

        /// <summary>
        /// Sets the content text without a header
        /// </summary>
        /// <param name="content"></param>
        public void setText(string content)
        {
            // An empty header hides the header object rather than showing a blank line.
            setText(content, string.Empty);
        }

        /// <summary>
        /// Sets the tool tip's header and content from a string
        /// </summary>
        /// <param name="content"></param>
        /// <param name="header"></param>
        public void setText(string content, string header)
        {
            // A null or empty header deactivates the header object and leaves its text field
            // unchanged.
            if (string.IsNullOrEmpty(header))
            {
                HeaderField.gameObject.SetActive(false);
            }
            else
            {
                HeaderField.gameObject.SetActive(true);
                HeaderField.text = header;
            }
            ContentField.text = content;

            // This must run after both texts are assigned, because refresh measures their current
            // lengths to decide wrapping.
            text_updater.refresh();
        }
    }


    /// <summary>
    /// Responsible for singleton access to displaying tooltips
    /// </summary>
    public class ToolTipController : framework.utilities.patterns.Singleton<ToolTipController>
    {
        public IToolTip Active
        {
            get { return active_tool_tip; }
        }

        private IToolTip active_tool_tip;

        /// <summary>
        /// Shows the tooltip
        /// </summary>
        public void Show()
        {
            // With no tooltip marked active, this only logs a warning and does nothing.
            if (this.Active == null)
            {
                Debug.LogWarning($"No tooltip is active to show");
                return;
            }

            this.active_tool_tip.show();
        }

        /// <summary>
        /// Hides the tooltip
        /// </summary>
        public void Hide()
        {
            if (this.Active == null)
            {
                Debug.LogWarning($"No tooltip is active to hide.");
                return;
            }

            this.active_tool_tip.hide();
        }

        /// <summary>
        /// Marks the specified tool tip as active. This tooltip is to be shown on the 
        /// screen when requested
        /// </summary>
        /// <param name="toolTip"></param>
        public void SetActive(IToolTip toolTip)
        {
            // If there is an active tooltip, hide it
            if (active_tool_tip != null)
            {
                // The outgoing tooltip is hidden before the reference is replaced. Passing the
                // same tooltip again also hides it.
                Hide();
            }

            // The new tooltip is not shown here, so callers must call Show afterwards. Passing
            // null clears the active tooltip.
            active_tool_tip = toolTip;
        }
    }


    /// <summary>
    /// This class is responsible for forcing text to be wrapped or not
    /// </summary>
    /// <remarks>
    /// UnityEngine does not provide a way to trigger a minimum width on UI elements based on text
    /// content. This class implements that
    /// </remarks>
    [ExecuteInEditMode]
    [RequireComponent(typeof(ToolTip))]
    public class ToolTipTextUpdater : BaseMonoBehaviour
    {
        /// <summary>
        /// The tool tip wrapper to use to refresh the tool tip view
        /// </summary>
        private ToolTip tool_tip;

        /// <summary>
        /// Gets the required tooltip
        /// </summary>
        private void Awake()
        {
            // ToolTip and this updater each require the other, so adding either one to an object
            // adds both.
            tool_tip = getRequiredComponent<ToolTip>();
        }

        private void Update()
        {
        }

        /// <summary>
        /// Refreshes the view of the tool tip based on information provided
        /// </summary>
        /// <remarks>
        /// See layout_element.preferredWidth for more info as to what the exact cutoff is
        /// </remarks>
        public void refresh()
        {
            // Don't refresh view if the layout element hasn't been instantiated
            if (tool_tip.LayoutElement == null
                || tool_tip.Header == null
                || tool_tip.Content == null)
            {
                // With ExecuteInEditMode this can run in the editor before the serialized fields
                // are assigned, so it exits quietly.
                return;
            }

            // Disable text wrapping for smaller tool tips; a hidden header keeps old text, which does
            // not count.
            int header_size = tool_tip.Header.gameObject.activeSelf ? tool_tip.Header.text.Length : 0;
            int body_size   = tool_tip.Content.text.Length;

            // The layout element is enabled only when either text is longer than the limit. For
            // example, with a limit of 40, a 12-character header and a 55-character body enable it
            // so the text wraps. With 12 and 30 it is disabled and the text sets the tooltip's
            // size.
            tool_tip.LayoutElement.enabled = header_size > tool_tip.WrapLimit || body_size > tool_tip.WrapLimit;
        }
    }


    /// <summary>
    /// Responsible for activating a tooltip on hover with a certain Header and Message
    /// </summary>
    public class ToolTipTrigger : AbstractToolTipTrigger<ToolTip>
    {
        /// <summary>
        /// The header content of the tooltip
        /// </summary>
        [SerializeField] private string Header;

        /// <summary>
        /// The content of the tooltip
        /// </summary>
        [SerializeField, Multiline] private string Content;

        /// <summary>
        /// Sets up the tooltip
        /// </summary>
        protected override void setup(ToolTip toolTip)
        {
            // The order is content first, then header, matching setText. An empty Header in the
            // inspector hides the header.
            toolTip.setText(Content, Header);
        }
    }
}
