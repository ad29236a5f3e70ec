/*
 * Constant role-name strings for component roles: standalone control names, plus names for
 * standard Windows Forms controls formed as "Inbox " followed by the control name, such as "Inbox
 * Button" or "Inbox TreeView". Because they are const, their values are compiled into every
 * caller, and the class holds no state.
 */
namespace Infragistics.Win.AppStyling
{
    // Component role names shared by both runtime and designtime

    #region ComponentRoleNames
    internal class ComponentRoleNames
    {
        #region Constructor

        /// <summary>
        /// A private constructor keeps the class from being created; its constants are used only
        /// through the type name.
        /// </summary>
        private ComponentRoleNames()
        {
        }

        #endregion Constructor

        #region Standalone Controls
        
        
        /// <summary>
        /// Standalone names equal the control type names with no prefix, unlike the Inbox names,
        /// which carry "Inbox " and a space.
        /// </summary>
        public const string UltraProgressBar = "UltraProgressBar";
        public const string UltraScrollBar = "UltraScrollBar";
        public const string UltraToolTipManager = "UltraToolTipManager";
        #endregion //Standalone Controls

        // These are defined below in alphabetical order
        #region Infragistics.Win.UltraWinInbox
        // Button
        public const string Inbox_Button = "Inbox Button";

        // CheckBox
        public const string Inbox_CheckBox = "Inbox CheckBox";

        // ComboBox
        public const string Inbox_ComboBox = "Inbox ComboBox";

        // Control
        public const string Inbox_Control = "Inbox Control";

        // DateTimePicker
        public const string Inbox_DateTimePicker = "Inbox DateTimePicker";

        // Form
        public const string Inbox_Form = "Inbox Form";

        // GroupBox
        public const string Inbox_GroupBox = "Inbox GroupBox";

        // Label
        public const string Inbox_Label = "Inbox Label";

        // LinkLabel
        public const string Inbox_LinkLabel = "Inbox LinkLabel";

        // ListBox
        public const string Inbox_ListBox = "Inbox ListBox";

        // ListView
        public const string Inbox_ListView = "Inbox ListView";

        // MonthCalendar
        public const string Inbox_MonthCalendar = "Inbox MonthCalendar";

        // Panel
        public const string Inbox_Panel = "Inbox Panel";

        // PictureBox
        public const string Inbox_PictureBox = "Inbox PictureBox";

        // PropertyGrid
        public const string Inbox_PropertyGrid = "Inbox PropertyGrid";

        // RadioButton
        public const string Inbox_RadioButton = "Inbox RadioButton";

        // RichTextBox
        public const string Inbox_RichTextBox = "Inbox RichTextBox";

        // Splitter
        public const string Inbox_Splitter = "Inbox Splitter";

        // TabControl
        public const string Inbox_TabControl = "Inbox TabControl";

        // TextBox
        public const string Inbox_TextBox = "Inbox TextBox";

        // TrackBar
        public const string Inbox_TrackBar = "Inbox TrackBar";

        // TreeView
        public const string Inbox_TreeView = "Inbox TreeView";

        // UserControl
        public const string Inbox_UserControl = "Inbox UserControl";



        #endregion // Inbox Roles
    }
    #endregion // ComponentRoleNames

}
