/*
 * A WinForms user control that shows the diagnostic services of one ECU: selectable lists of
 * sessions, security levels and ECU resets, plus buttons for DTC settings, normal communication
 * and return to normal mode. Initialize stores an IDfwStateControl and calls UpdateEcuControl,
 * which queries the controller for each list and availability flag and fills, enables or disables
 * the matching controls. With no controller, every part is cleared and the ECU label shows the
 * NoDevice text. A double-click, or Return or Space, on a list row passes that row's Tag to the
 * controller, then marks the row as the last one executed. Button clicks are forwarded to the
 * controller only when one is set, and IsResizeable switches between fill docking and a fixed
 * default size.
 */
namespace Vector.EcuControl
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;
    using Vector.DFS.CommonControls;
    using Vector.Diagnostics.EcuControl.Properties;
    using Vector.Diagnostics.Interfaces;

    /// <summary>
    /// Six panels sit in one table column: sessions in row 0 (which also holds the ECU id label),
    /// security access in 1, ECU reset in 2, DTC settings in 3, normal communication in 4 and
    /// return to normal mode in 5, as placed in InitializeComponent.
    /// </summary>
    public class EcuControl : UserControl
    {
        /// <summary>
        /// Static, so every instance shares one manager once ResourceManager has created it; it
        /// reads the Resources type, not the per-control resources that InitializeComponent
        /// applies.
        /// </summary>
        private static ComponentResourceManager resourceManager = null;
        /// <summary>
        /// IsResizeable uses this as both the minimum and the initial size in both of its branches;
        /// it matches the MinimumSize that InitializeComponent sets.
        /// </summary>
        private readonly Size DefaultEcuCtrlSize = new Size(220, 500);

        /// <summary>
        /// Define the flag which indicates the EcuControl is resizable or fixed in its size.
        /// </summary>
        private bool mIsEcuCtrlResizable;

        /// <summary>
        /// Instance of Diagnostics Controller
        /// </summary>
        private IDfwStateControl mController;

        /// <summary>
        /// Stores cached value whether feature "ReturnToNormalMode" is available or not.
        /// </summary>
        private bool mIsReturnToNormalModeAvailable;

        /// <summary>
        /// Stores cached value whether feature "DisableDtcSettings" is available or not.
        /// </summary>
        private bool mIsDisableDtcSettingsAvailable;

        /// <summary>
        /// Stores cached value whether feature "EnableDtcSettings" is available or not.
        /// </summary>
        private bool mIsEnableDtcSettingsAvailable;

        /// <summary>
        /// Stores cached value whether feature "DisableNormalCommunication" is available or not.
        /// </summary>
        private bool mIsDisableNormalCommAvailable;

        /// <summary>
        /// Stores cached value whether feature "EnableNormalCommunication" is available or not.
        /// </summary>
        private bool mIsEnableNormalCommAvailable;

        /// <summary>
        /// Stores cached value whether feature "ECU Reset" is available or not.
        /// </summary>
        private bool mIsEcuResetServiceAvailable;

        /// <summary>
        /// Stores cached value whether feature "Security Level" is available or not.
        /// </summary>
        private bool mIsSecurityLevelAvailable;

        public static ComponentResourceManager ResourceManager
        {
            get
            {
                // The manager is created on the first read and the same instance is returned on
                // every later read.
                if( resourceManager == null )
                {
                    resourceManager = new ComponentResourceManager(typeof(Resources));
                }

                return resourceManager;
            }
        }

        /// <summary>
        /// Stores cached value whether feature "Session" is available or not.
        /// </summary>
        private bool mIsSessionAvailable;

        /// <summary>
        /// The controls exist only after InitializeComponent, so SetFontStyle must run after it;
        /// nothing diagnostic is shown until Initialize is called.
        /// </summary>
        public EcuControl()
        {
            this.InitializeComponent();

            this.SetFontStyle();
        }

        /// <summary>
        /// Initialize the ECU control with passed state control instance
        /// </summary>
        /// <param name="controller"></param>
        public void Initialize(IDfwStateControl controller)
        {
            // A null controller is accepted: UpdateEcuControl then takes its cleared branch and
            // shows the NoDevice text, so Initialize(null) also serves to detach the control.
            this.mController = controller;
            this.UpdateEcuControl();
        }

        /// <summary>
        /// Updates the ECU control panel
        /// </summary>
        public void UpdateEcuControl()
        {
            // updates the contents of the sessions docking panel
            if (this.mController != null)
            {
                // Each Initialize* method calls the controller without its own null check, so they
                // may only run in this branch; they can be called again at any time to refresh the
                // whole view.
                this.InitializeSessions();
                this.InitializeSecurity();
                this.InitializeEcuReset();
                this.InitializeNormalComm();
                this.InitializeDtcSettings();
                this.InitializeReturnToNormalMode();
                // The label is overwritten on every refresh with the id the controller reports.
                this.lbEcuId.Text = this.mController.GetEcuId();
            }
            else
            {
                // clear list, buttons and set status message.
                this.ClearSessionsControl();
                this.ClearSecurityControl(isFunctional: false);
                this.ClearEcuResetControl(isFunctional: false);
                // The three lists are handled by the Clear calls above; this covers the three
                // button groups.
                this.DisableButtons();
                // set status message for the Ecu Name/ID.
                this.lbEcuId.Text = GetResourceString("NoDevice");
            }
        }

        /// <summary>
        /// Resets the cached flags together with the enabled state; for return to normal mode the
        /// whole panel is disabled, which also disables its button.
        /// </summary>
        private void DisableButtons()
        {
            this.mIsReturnToNormalModeAvailable = false;
            this.mPanelNormalMode.Enabled = false;
            this.mIsDisableDtcSettingsAvailable = false;
            this.mButtonDisableDtcSettings.Enabled = false;
            this.mIsEnableDtcSettingsAvailable = false;
            this.mButtonEnableDtcSettings.Enabled = false;
            this.mIsDisableNormalCommAvailable = false;
            this.mButtonDisableNormalComm.Enabled = false;
            this.mIsEnableNormalCommAvailable = false;
            this.mButtonEnableNormalComm.Enabled = false;
        }

        /// <summary>
        /// Returns resource string of passed key.
        /// </summary>
        /// <param name="key">Key to look up resource string.</param>
        /// <returns>Resource string if available else key itself.</returns>
        private static string GetResourceString(string key)
        {
            // A null key yields an empty string, so callers never receive null.
            if (key == null)
            {
                return string.Empty;
            }

            // GetString returns null for an unknown key; that case falls back to the key itself,
            // so a missing "NoDevice" entry would show the text NoDevice literally.
            var resource = ResourceManager.GetString(key);
            if (resource == null)
            {
                return key;
            }

            return resource;
        }

        /// <summary>
        /// Initialize the session control
        /// </summary>
        private void InitializeSessions()
        {
            // The following steps for retrieving the session list and for update the diagnostic
            // session control are independent to each other.

            this.mListViewSessions.Items.Clear();

            // The entries are strings: each one becomes the row text, the tooltip and the Tag.
            var sessionItems = this.mController.GetSessionServices();

            // An empty collection leaves the list disabled and takes the ClearSessionsControl path
            // below.
            this.mIsSessionAvailable = sessionItems.Count > 0;
            this.mListViewSessions.Enabled = this.mIsSessionAvailable;

            // disable the session control if there are no sessions for pressing by the testers
            if( this.mIsSessionAvailable )
            {
                // Removes the status text that an earlier ClearSessionsControl call may have
                // placed on the list.
                this.mListViewSessions.ClearUserInformation();
            }
            else
            {
                // The loop that follows then adds nothing, because the collection is empty, so the
                // NoSession message stays visible.
                this.ClearSessionsControl();
            }

            this.mListViewSessions.ShowItemToolTips = true;
            foreach (var item in sessionItems)
            {
                // ExecuteSession later reads the session back from the Tag, not from the row text.
                ListViewItem listitem = this.mListViewSessions.Items.Add(item);
                listitem.ToolTipText = item;
                listitem.Tag = item;
            }
        }

        /// <summary>
        /// Used both when no controller is set and when the controller reports no sessions; it
        /// leaves the list empty, disabled and showing the NoSession text.
        /// </summary>
        private void ClearSessionsControl()
        {            
            this.mListViewSessions.Items.Clear();
            
            // disable the session control if there are no sessions for pressing by the testers
            this.mIsSessionAvailable = false;
            this.mListViewSessions.Enabled = false;

            // Set status message for "No sessions/diagnostic mode available".
            var color = SystemColors.WindowText;
            var message = GetResourceString("NoSession");
            // The message uses the same shared bold font as the section labels.
            this.mListViewSessions.SetUserInformation(message, sBoldFont, color);
        }

        /// <summary>
        /// Initialize the security-access control
        /// </summary>
        private void InitializeSecurity()
        {
            // The following steps for retrieving the security-access list from and for update the security-
            // access control are independent to each other.

            this.mListViewSecurity.Items.Clear();

            // With functional communication, security levels are not queried at all; the list is
            // cleared and shows the NotSupportedForFunctionalCommunication text instead.
            if (this.mController.IsFunctional())
            {
                this.ClearSecurityControl(isFunctional: true);

                return;
            }

            // Each entry supplies a numeric level, a description for the row text and an info text
            // for the tooltip.
            var securities = this.mController.GetSecurityLevelList();

            this.mIsSecurityLevelAvailable = securities.Count > 0;
            this.mListViewSecurity.Enabled = this.mIsSecurityLevelAvailable;

            // disable the security-access control, because there is no pressing available
            if (this.mIsSecurityLevelAvailable)
            {
                this.mListViewSecurity.ClearUserInformation();
            }
            else
            {
                this.ClearSecurityControl(isFunctional: false);
            }

            this.mListViewSecurity.ShowItemToolTips = true;
            foreach (var security in securities)
            {
                ListViewItem item;
                var level = security.securityLevel;
                // X2 pads to at least two uppercase hex digits: level 17 gives "[Level 0x11]",
                // level 3 gives "[Level 0x03]", and a value above 255 such as 419 prints all its
                // digits, "[Level 0x1A3]".
                var contentLevel = string.Format("[Level 0x{0:X2}]", level);
                // Example row: "[Level 0x11]" followed by a space and the level description.
                var content = contentLevel + " " + security.securityLevelDescription;
                item = this.mListViewSecurity.Items.Add(content);
                item.ToolTipText = security.securityLevelInfo;
                // ExecuteUnlock unboxes this Tag with an (int) cast, so the stored value must be a
                // boxed int for that cast to succeed.
                item.Tag = level;
            }
        }

        /// <summary>
        /// isFunctional only chooses the message; in both cases the list ends up empty, disabled
        /// and flagged as unavailable.
        /// </summary>
        private void ClearSecurityControl(bool isFunctional)
        {
            this.mListViewSecurity.Items.Clear();
            
            // disable the security-access control, because there is no pressing available
            this.mListViewSecurity.Enabled = false;
            this.mIsSecurityLevelAvailable = false;

            // Set status message for "No security levels available".
            var color = SystemColors.WindowText;
            string message;
            if (isFunctional)
                message = GetResourceString("NotSupportedForFunctionalCommunication");
            else
                message = GetResourceString("NoSecurityAccess");

            this.mListViewSecurity.SetUserInformation(message, sBoldFont, color);
        }

        /// <summary>
        /// Initialize the ECU reset control
        /// </summary>
        private void InitializeEcuReset()
        {
            // The following steps for retrieving a list of available ECU reset features and for update
            // the ECU reset control are independent to each other.

            this.mListViewEcuReset.Items.Clear();
            this.mListViewEcuReset.ShowItemToolTips = true;

            // As for security access, functional communication skips the controller query and
            // shows the NotSupportedForFunctionalCommunication text.
            if (this.mController.IsFunctional())
            {
                this.ClearEcuResetControl(isFunctional: true);

                return;
            }

            // The entries are strings naming the reset services; an empty collection disables the
            // list.
            var ecuResets = this.mController.GetEcuResetServices();

            this.mIsEcuResetServiceAvailable = ecuResets.Count > 0;
            this.mListViewEcuReset.Enabled = this.mIsEcuResetServiceAvailable;

            // disable the ECU reset control
            if (this.mIsEcuResetServiceAvailable)
            {
                this.mListViewEcuReset.ClearUserInformation();
            }
            else
            {
                this.ClearEcuResetControl(isFunctional: false);
            }

            foreach (var ecuReset in ecuResets)
            {
                ListViewItem item;
                // Text, tooltip and Tag hold the same string; ExecuteEcuReset sends the Tag to the
                // controller.
                item = this.mListViewEcuReset.Items.Add(ecuReset);
                item.ToolTipText = ecuReset;
                item.Tag = ecuReset;
            }
        }

        private void ClearEcuResetControl(bool isFunctional)
        {
            this.mListViewEcuReset.Items.Clear();
            
            // disable the ECU reset control
            this.mIsEcuResetServiceAvailable = false;
            this.mListViewEcuReset.Enabled = false;

            // Set status message for "No ECU reset services available".
            var color = SystemColors.WindowText;
            string message;
            if (isFunctional)
                message = GetResourceString("NotSupportedForFunctionalCommunication");
            else
                message = GetResourceString("NoEcuReset");
            this.mListViewEcuReset.SetUserInformation(message, sBoldFont, color);
        }

        /// <summary>
        /// Handles pressing the Return (Entry) and Space key on the SessionView.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Key event arguments.</param>
        private void ListViewSessions_KeyDown(object sender, KeyEventArgs e)
        {
            // Return and Space reuse the double-click path, so keyboard and mouse trigger the same
            // action and highlighting.
            if (IsReturnOrSpaceKey(e))
            {
                // KeyEventArgs derives from EventArgs, so it can be passed on unchanged.
                this.ListViewSessions_DoubleClick(sender, e);
            }
        }

        /// <summary>
        /// Handles double-click event on the SessionView
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event argument.</param>
        private void ListViewSessions_DoubleClick(object sender, EventArgs e)
        {
            // The sessions list has MultiSelect turned off in InitializeComponent, so at most one
            // row is selected; only the first selected row is ever used.
            var itemCollection = this.mListViewSessions.SelectedItems;
            if (IsAtLeastOneItemSelected(itemCollection))
            {
                var selectedItem = itemCollection[0];
                // True means only that SetSession was called; whether the ECU actually changed
                // session is not checked here.
                var isSessionActivated = ExecuteSession(selectedItem);
                if (isSessionActivated)
                {
                    // Marks the activated session and removes the mark from the previously
                    // activated row.
                    HighlightSelection(this.mListViewSessions, selectedItem);
                }
            }
        }

        /// <summary>
        /// Activates the passed ECU session.
        /// </summary>
        /// <param name="selectedItem">ECU session to activate.</param>
        /// <returns>True on activation performed successfully if any.</returns>
        private bool ExecuteSession(ListViewItem selectedItem)
        {
            // Returns false without touching the controller, so no row is highlighted.
            if (selectedItem == null)
                return false;

            // The Tag was set to the session string in InitializeSessions.
            var item = selectedItem.Tag.ToString(); // Tag contains the session/diagnostic mode string
            if (this.mController == null)
            {
                return false;
            }

            // The request is handed to the controller and true is returned straight away.
            this.mController.SetSession(item);
            return true;
        }

        /// <summary>
        /// Marks one row as the last executed in its list: Control background and a tooltip stamped
        /// with the current time, while every other row gets the list background and a tooltip of
        /// its plain text back.
        /// </summary>
        private void HighlightSelection(VListView listView, ListViewItem selectedItem)
        {
            var items = listView.Items;
            var backColor = listView.BackColor;
            foreach (ListViewItem item in items)
            {
                if (item == selectedItem)
                {
                    item.BackColor = SystemColors.Control;
                    // A row "Programming" run at 10:15:30 gets the tooltip "Programming
                    // (10:15:30)"; the time format follows the current culture's long time
                    // pattern.
                    item.ToolTipText = string.Format("{0} ({1})", item.Text, DateTime.Now.ToLongTimeString());
                    item.Selected = false; // avoid second background color (SystemColors.Highlight) due to focus.
                }
                else
                {
                    // Restoring every other row keeps at most one row marked per list.
                    item.BackColor = backColor;
                    item.ToolTipText = item.Text;
                }
            }
        }

        /// <summary>
        /// Handles pressing the Return (Entry) and Space key on the ECU reset view
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Key event arguments.</param>
        private void ListViewEcuReset_KeyDown(object sender, KeyEventArgs e)
        {
            // Same keyboard-to-double-click forwarding as for sessions.
            if (IsReturnOrSpaceKey(e))
            {
                this.ListViewEcuReset_DoubleClick(sender, e);
            }
        }

        /// <summary>
        /// Handles double-click event on the ecu reset view
        /// </summary>
        private void ListViewEcuReset_DoubleClick(object sender, EventArgs e)
        {
            // The ECU reset list does not turn MultiSelect off, so several rows may be selected;
            // only the first is executed and highlighted.
            var itemCollection = this.mListViewEcuReset.SelectedItems;
            if (IsAtLeastOneItemSelected(itemCollection))
            {
                var selectedItem = itemCollection[0];
                // True means SetEcuReset was called, not that the reset completed.
                var isEcuResetPerformed = ExecuteEcuReset(selectedItem);
                if (isEcuResetPerformed)
                {
                    HighlightSelection(this.mListViewEcuReset, selectedItem);
                }
            }
        }

        /// <summary>
        /// Performs the ECU reset with the passed mode.
        /// </summary>
        /// <param name="selectedItem">ECU Reset mode item</param>
        /// <returns>True on performance successfully if any.</returns>
        private bool ExecuteEcuReset(ListViewItem selectedItem)
        {
            if (selectedItem == null)
                return false;

            // The Tag was set to the reset string in InitializeEcuReset.
            var item = selectedItem.Tag.ToString(); // Tag contains the ECU reset string
            if (this.mController == null)
            {
                return false;
            }

            // Returns true as soon as the request has been passed to the controller.
            this.mController.SetEcuReset(item);
            return true;
        }

        /// <summary>
        /// Handles pressing the Return (Entry) and Space key on the security-acccess view
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Key event arguments.</param>
        private void ListViewSecurity_KeyDown(object sender, KeyEventArgs e)
        {
            // Same keyboard-to-double-click forwarding as for sessions.
            if (IsReturnOrSpaceKey(e))
            {
                this.ListSecurity_DoubleClick(sender, e);
            }
        }

        /// <summary>
        /// Handles double-click event on the security-access view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListSecurity_DoubleClick(object sender, EventArgs e)
        {
            var itemCollection = this.mListViewSecurity.SelectedItems;
            if (IsAtLeastOneItemSelected(itemCollection))
            {
                var selectedItem = itemCollection[0];
                // A true result only means the unlock request was issued.
                var isUnlockPerformed = ExecuteUnlock(selectedItem);
                if (isUnlockPerformed)
                {
                    this.HighlightSelection(this.mListViewSecurity, selectedItem);
                }
            }
        }

        /// <summary>
        /// Performs the ECU unlock with the passed ecu security level.
        /// </summary>
        /// <param name="selectedItem">Security-Access level item.</param>
        /// <returns>True on performance successfully if any.</returns>
        private bool ExecuteUnlock(ListViewItem selectedItem)
        {
            if (selectedItem == null)
                return false;

            // Unboxes the level stored by InitializeSecurity; a Tag of another type would make
            // this cast throw.
            var item = (int)selectedItem.Tag; // Tag contains the security-access level

            if (this.mController == null)
            {
                return false;
            }

            // The second argument is an empty string; the call is not awaited, so true means only
            // that the unlock was started.
            this.mController.UnlockEcuAsync(item, string.Empty);
            return true;
        }

        /// <summary>
        /// Initialize the normal communication control
        /// </summary>
        private void InitializeNormalComm()
        {
            // Enable and disable are queried separately, so each button is enabled independently
            // of the other and both can be active at once.
            this.mIsDisableNormalCommAvailable = this.mController.IsDisableNormalCommAvailable();
            this.mIsEnableNormalCommAvailable = this.mController.IsEnableNormalCommAvailable();

            this.mButtonDisableNormalComm.Enabled = this.mIsDisableNormalCommAvailable;
            this.mButtonEnableNormalComm.Enabled = this.mIsEnableNormalCommAvailable;
        }

        /// <summary>
        /// Initialize the DTC settings control
        /// </summary>
        private void InitializeDtcSettings()
        {
            // As with normal communication, the two DTC buttons follow two independent
            // availability queries.
            this.mIsDisableDtcSettingsAvailable = this.mController.IsDisableDtcSettingsAvailable();
            this.mButtonDisableDtcSettings.Enabled = this.mIsDisableDtcSettingsAvailable;

            this.mIsEnableDtcSettingsAvailable = this.mController.IsEnableDtcSettingsAvailable();
            this.mButtonEnableDtcSettings.Enabled = this.mIsEnableDtcSettingsAvailable;
        }

        /// <summary>
        /// Initialize the return to normal mode control
        /// </summary>
        private void InitializeReturnToNormalMode()
        {
            // Enabling or disabling the panel affects its label and its button together.
            this.mIsReturnToNormalModeAvailable = this.mController.IsReturnToNormalModeAvailable();
            this.mPanelNormalMode.Enabled = this.mIsReturnToNormalModeAvailable;
        }

        #region Event Handling

        /// <summary>
        /// Asks the controller to enable DTC settings; the null check keeps the click harmless when
        /// no controller has been set.
        /// </summary>
        private void ButtonEnableDtcSettings_Click(object sender, EventArgs e)
        {
            if (this.mController != null)
            {
                this.mController.EnableDtcSettings(true);
            }
        }

        /// <summary>
        /// The same controller call with false disables DTC settings.
        /// </summary>
        private void ButtonDisableDtcSettings_Click(object sender, EventArgs e)
        {
            if (this.mController != null)
            {
                this.mController.EnableDtcSettings(false);
            }
        }

        /// <summary>
        /// Asks the controller to enable normal communication.
        /// </summary>
        private void ButtonEnableNormalComm_Click(object sender, EventArgs e)
        {
            if (this.mController != null)
            {
                this.mController.EnableNormalComm(true);
            }
        }

        /// <summary>
        /// The same controller call with false disables normal communication.
        /// </summary>
        private void ButtonDisableNormalComm_Click(object sender, EventArgs e)
        {
            if (this.mController != null)
            {
                this.mController.EnableNormalComm(false);
            }
        }

        /// <summary>
        /// Forwards the request to the controller; nothing in the view is refreshed here.
        /// </summary>
        private void ButtonReturnToNormalMode_Click(object sender, EventArgs e)
        {
            if (this.mController != null)
            {
                this.mController.ReturnToNormalMode();
            }
        }

        #endregion

        /// <summary>
        /// Both branches reset MinimumSize and Size to the 220 by 500 default; they differ only in
        /// docking and AutoSize.
        /// </summary>
        public bool IsResizeable 
        {
            get => this.mIsEcuCtrlResizable;
            set {
                // for tableLayoutPanel docking is set to fill and resize scale is on grow only with minimum size set to 220,500
                this.mIsEcuCtrlResizable = value;
                if (this.mIsEcuCtrlResizable)
                {
                    // Fill docking lets the parent stretch the control, and GrowOnly auto sizing
                    // lets it grow with its content but never shrink below the minimum.
                    this.Dock = DockStyle.Fill;
                    this.AutoSize = true;
                    this.AutoSizeMode = AutoSizeMode.GrowOnly;
                    this.MinimumSize = this.DefaultEcuCtrlSize;
                    this.Size = this.DefaultEcuCtrlSize;
                }
                else
                {
                    // Without docking or AutoSize, the control stays at the default size unless
                    // its Size is set explicitly.
                    this.Dock = DockStyle.None;
                    this.AutoSize = false;
                    this.AutoSizeMode = AutoSizeMode.GrowOnly;
                    this.MinimumSize = this.DefaultEcuCtrlSize;
                    this.Size = this.DefaultEcuCtrlSize;
                }
            }
        }

        /// <summary>
        /// Makes the single column of each list as wide as the list's client area so row texts use
        /// the full width; exceptions are logged through Trace and not rethrown.
        /// </summary>
        private void EcuControl_Resize(object sender, EventArgs e)
        {
            try
            {
                this.mColumnHeaderSessions.Width = this.mListViewSessions.ClientSize.Width;
                this.mColumnHeaderSecurity.Width = this.mListViewSecurity.ClientSize.Width;
                this.mColumnHeaderEcuReset.Width = this.mListViewEcuReset.ClientSize.Width;
            }
            catch (Exception ex)
            {
                Trace.TraceError("Exception while tried to update maximum size of list view columns: {0}", ex);
            }
        }


        /// <summary>
        /// Makes the six section labels bold with the shared static font; it needs the labels that
        /// InitializeComponent creates.
        /// </summary>
        private void SetFontStyle()
        {
            this.mLabelSessions.Font = sBoldFont;
            this.mLabelSecurity.Font = sBoldFont;
            this.mLabelEcuReset.Font = sBoldFont;
            this.mLabelDtcSettings.Font = sBoldFont;
            this.mLabelNormalComm.Font = sBoldFont;
            this.mLabelNormalMode.Font = sBoldFont;
        }

        /// <summary>
        /// Static field initializers run before any instance constructor, so the font already
        /// exists when the constructor calls SetFontStyle; every instance shares this one font
        /// object.
        /// </summary>
        private static readonly Font sBoldFont = new Font(SystemFonts.DefaultFont, FontStyle.Bold);

        /// <summary>
        /// Is the pressed key Return (Entry) or Space key?
        /// </summary>
        /// <param name="keyEventArg">Key event argument.</param>
        /// <returns>True if the Return/Space key was pressed.</returns>
        private static bool IsReturnOrSpaceKey(KeyEventArgs keyEventArg)
        {
            // A null argument yields false.
            var acceptKey = false;
            if (keyEventArg != null)
            {
                // KeyCode carries no modifier flags, so Shift+Space or Ctrl+Return are also
                // accepted.
                if ((keyEventArg.KeyCode == Keys.Space) || (keyEventArg.KeyCode == Keys.Return))
                {
                    acceptKey = true;
                }
            }
            return acceptKey;
        }

        /// <summary>
        /// Is at least one item selected?
        /// </summary>
        /// <param name="selectedItems">Collection of list view items.</param>
        /// <returns>True if at least one item is selected.</returns>
        private static bool IsAtLeastOneItemSelected(ListView.SelectedListViewItemCollection selectedItems)
        {
            // A null collection counts as no selection.
            if (selectedItems == null)
            {
                return false;
            }

            return selectedItems.Count > 0;
        }

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// These controls are created and wired to their event handlers in InitializeComponent,
        /// which must run before any other member uses them.
        /// </summary>
        private Panel mPanelNormalMode;
        private Label mLabelNormalMode;
        private Panel mPanelDtcSettings;
        private Label mLabelDtcSettings;
        private Panel mPanelNormalComm;
        private Label mLabelNormalComm;
        private Panel mPanelEcuReset;
        private VListView mListViewEcuReset;
        private ColumnHeader mColumnHeaderEcuReset;
        private Label mLabelEcuReset;
        private Panel mPanelSecurityAccess;
        private VListView mListViewSecurity;
        private ColumnHeader mColumnHeaderSecurity;
        private Label mLabelSecurity;
        private Panel mPanelSessions;
        private VListView mListViewSessions;
        private ColumnHeader mColumnHeaderSessions;
        private Label mLabelSessions;
        private Label lbEcuId;
        private TableLayoutPanel tableLayoutPanel;
        private Button mButtonReturnToNormalMode;
        private Button mButtonEnableDtcSettings;
        private Button mButtonDisableDtcSettings;
        private Button mButtonEnableNormalComm;
        private Button mButtonDisableNormalComm;

        /// <summary>
        ///Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only designer-managed components are disposed here; the shared static font and
            // resource manager are left untouched.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EcuControl));
            mPanelNormalMode = new Panel();
            mButtonReturnToNormalMode = new Button();
            mLabelNormalMode = new Label();
            mPanelDtcSettings = new Panel();
            mButtonEnableDtcSettings = new Button();
            mButtonDisableDtcSettings = new Button();
            mLabelDtcSettings = new Label();
            mPanelNormalComm = new Panel();
            mButtonEnableNormalComm = new Button();
            mButtonDisableNormalComm = new Button();
            mLabelNormalComm = new Label();
            mPanelEcuReset = new Panel();
            mListViewEcuReset = new VListView();
            mColumnHeaderEcuReset = new ColumnHeader();
            mLabelEcuReset = new Label();
            mPanelSecurityAccess = new Panel();
            mListViewSecurity = new VListView();
            mColumnHeaderSecurity = new ColumnHeader();
            mLabelSecurity = new Label();
            mPanelSessions = new Panel();
            mListViewSessions = new VListView();
            mColumnHeaderSessions = new ColumnHeader();
            mLabelSessions = new Label();
            lbEcuId = new Label();
            tableLayoutPanel = new TableLayoutPanel();
            mPanelNormalMode.SuspendLayout();
            mPanelDtcSettings.SuspendLayout();
            mPanelNormalComm.SuspendLayout();
            mPanelEcuReset.SuspendLayout();
            mPanelSecurityAccess.SuspendLayout();
            mPanelSessions.SuspendLayout();
            tableLayoutPanel.SuspendLayout();
            SuspendLayout();
            // 
            // mPanelNormalMode
            // 
            mPanelNormalMode.Controls.Add(mButtonReturnToNormalMode);
            mPanelNormalMode.Controls.Add(mLabelNormalMode);
            resources.ApplyResources(mPanelNormalMode, "mPanelNormalMode");
            mPanelNormalMode.Name = "mPanelNormalMode";
            // 
            // mButtonReturnToNormalMode
            // 
            mButtonReturnToNormalMode.AccessibleRole = AccessibleRole.PushButton;
            resources.ApplyResources(mButtonReturnToNormalMode, "mButtonReturnToNormalMode");
            mButtonReturnToNormalMode.Name = "mButtonReturnToNormalMode";
            mButtonReturnToNormalMode.UseVisualStyleBackColor = true;
            mButtonReturnToNormalMode.Click += ButtonReturnToNormalMode_Click;
            // 
            // mLabelNormalMode
            // 
            resources.ApplyResources(mLabelNormalMode, "mLabelNormalMode");
            mLabelNormalMode.Name = "mLabelNormalMode";
            // 
            // mPanelDtcSettings
            // 
            mPanelDtcSettings.Controls.Add(mButtonEnableDtcSettings);
            mPanelDtcSettings.Controls.Add(mButtonDisableDtcSettings);
            mPanelDtcSettings.Controls.Add(mLabelDtcSettings);
            resources.ApplyResources(mPanelDtcSettings, "mPanelDtcSettings");
            mPanelDtcSettings.Name = "mPanelDtcSettings";
            // 
            // mButtonEnableDtcSettings
            // 
            mButtonEnableDtcSettings.AccessibleRole = AccessibleRole.PushButton;
            resources.ApplyResources(mButtonEnableDtcSettings, "mButtonEnableDtcSettings");
            mButtonEnableDtcSettings.Name = "mButtonEnableDtcSettings";
            mButtonEnableDtcSettings.UseVisualStyleBackColor = true;
            mButtonEnableDtcSettings.Click += ButtonEnableDtcSettings_Click;
            // 
            // mButtonDisableDtcSettings
            // 
            mButtonDisableDtcSettings.AccessibleRole = AccessibleRole.PushButton;
            resources.ApplyResources(mButtonDisableDtcSettings, "mButtonDisableDtcSettings");
            mButtonDisableDtcSettings.Name = "mButtonDisableDtcSettings";
            mButtonDisableDtcSettings.UseVisualStyleBackColor = true;
            mButtonDisableDtcSettings.Click += ButtonDisableDtcSettings_Click;
            // 
            // mLabelDtcSettings
            // 
            resources.ApplyResources(mLabelDtcSettings, "mLabelDtcSettings");
            mLabelDtcSettings.Name = "mLabelDtcSettings";
            // 
            // mPanelNormalComm
            // 
            mPanelNormalComm.Controls.Add(mButtonEnableNormalComm);
            mPanelNormalComm.Controls.Add(mButtonDisableNormalComm);
            mPanelNormalComm.Controls.Add(mLabelNormalComm);
            resources.ApplyResources(mPanelNormalComm, "mPanelNormalComm");
            mPanelNormalComm.Name = "mPanelNormalComm";
            // 
            // mButtonEnableNormalComm
            // 
            mButtonEnableNormalComm.AccessibleRole = AccessibleRole.PushButton;
            resources.ApplyResources(mButtonEnableNormalComm, "mButtonEnableNormalComm");
            mButtonEnableNormalComm.Name = "mButtonEnableNormalComm";
            mButtonEnableNormalComm.UseVisualStyleBackColor = true;
            mButtonEnableNormalComm.Click += ButtonEnableNormalComm_Click;
            // 
            // mButtonDisableNormalComm
            // 
            mButtonDisableNormalComm.AccessibleRole = AccessibleRole.PushButton;
            resources.ApplyResources(mButtonDisableNormalComm, "mButtonDisableNormalComm");
            mButtonDisableNormalComm.Name = "mButtonDisableNormalComm";
            mButtonDisableNormalComm.UseVisualStyleBackColor = true;
            mButtonDisableNormalComm.Click += ButtonDisableNormalComm_Click;
            // 
            // mLabelNormalComm
            // 
            resources.ApplyResources(mLabelNormalComm, "mLabelNormalComm");
            mLabelNormalComm.Name = "mLabelNormalComm";
            // 
            // mPanelEcuReset
            // 
            mPanelEcuReset.Controls.Add(mListViewEcuReset);
            mPanelEcuReset.Controls.Add(mLabelEcuReset);
            resources.ApplyResources(mPanelEcuReset, "mPanelEcuReset");
            mPanelEcuReset.Name = "mPanelEcuReset";
            // 
            // mListViewEcuReset
            // 
            mListViewEcuReset.Columns.AddRange(new ColumnHeader[] { mColumnHeaderEcuReset });
            resources.ApplyResources(mListViewEcuReset, "mListViewEcuReset");
            mListViewEcuReset.DoubleBufferedEnabled = true;
            mListViewEcuReset.FullRowSelect = true;
            mListViewEcuReset.HeaderStyle = ColumnHeaderStyle.None;
            mListViewEcuReset.LabelTipEnabled = false;
            mListViewEcuReset.Name = "mListViewEcuReset";
            mListViewEcuReset.SubItemImagesEnabled = false;
            mListViewEcuReset.UseCompatibleStateImageBehavior = false;
            mListViewEcuReset.View = View.Details;
            mListViewEcuReset.DoubleClick += ListViewEcuReset_DoubleClick;
            mListViewEcuReset.KeyDown += ListViewEcuReset_KeyDown;
            // 
            // mColumnHeaderEcuReset
            // 
            resources.ApplyResources(mColumnHeaderEcuReset, "mColumnHeaderEcuReset");
            // 
            // mLabelEcuReset
            // 
            resources.ApplyResources(mLabelEcuReset, "mLabelEcuReset");
            mLabelEcuReset.Name = "mLabelEcuReset";
            // 
            // mPanelSecurityAccess
            // 
            mPanelSecurityAccess.Controls.Add(mListViewSecurity);
            mPanelSecurityAccess.Controls.Add(mLabelSecurity);
            resources.ApplyResources(mPanelSecurityAccess, "mPanelSecurityAccess");
            mPanelSecurityAccess.Name = "mPanelSecurityAccess";
            // 
            // mListViewSecurity
            // 
            mListViewSecurity.Columns.AddRange(new ColumnHeader[] { mColumnHeaderSecurity });
            resources.ApplyResources(mListViewSecurity, "mListViewSecurity");
            mListViewSecurity.DoubleBufferedEnabled = true;
            mListViewSecurity.FullRowSelect = true;
            mListViewSecurity.HeaderStyle = ColumnHeaderStyle.None;
            mListViewSecurity.LabelTipEnabled = false;
            mListViewSecurity.MultiSelect = false;
            mListViewSecurity.Name = "mListViewSecurity";
            mListViewSecurity.ShowItemToolTips = true;
            mListViewSecurity.SubItemImagesEnabled = false;
            mListViewSecurity.UseCompatibleStateImageBehavior = false;
            mListViewSecurity.View = View.Details;
            mListViewSecurity.DoubleClick += ListSecurity_DoubleClick;
            mListViewSecurity.KeyDown += ListViewSecurity_KeyDown;
            // 
            // mColumnHeaderSecurity
            // 
            resources.ApplyResources(mColumnHeaderSecurity, "mColumnHeaderSecurity");
            // 
            // mLabelSecurity
            // 
            resources.ApplyResources(mLabelSecurity, "mLabelSecurity");
            mLabelSecurity.Name = "mLabelSecurity";
            // 
            // mPanelSessions
            // 
            mPanelSessions.Controls.Add(mListViewSessions);
            mPanelSessions.Controls.Add(mLabelSessions);
            mPanelSessions.Controls.Add(lbEcuId);
            resources.ApplyResources(mPanelSessions, "mPanelSessions");
            mPanelSessions.Name = "mPanelSessions";
            // 
            // mListViewSessions
            // 
            mListViewSessions.Columns.AddRange(new ColumnHeader[] { mColumnHeaderSessions });
            resources.ApplyResources(mListViewSessions, "mListViewSessions");
            mListViewSessions.DoubleBufferedEnabled = true;
            mListViewSessions.FullRowSelect = true;
            mListViewSessions.HeaderStyle = ColumnHeaderStyle.None;
            mListViewSessions.LabelTipEnabled = false;
            mListViewSessions.MultiSelect = false;
            mListViewSessions.Name = "mListViewSessions";
            mListViewSessions.ShowItemToolTips = true;
            mListViewSessions.SubItemImagesEnabled = false;
            mListViewSessions.UseCompatibleStateImageBehavior = false;
            mListViewSessions.View = View.Details;
            mListViewSessions.DoubleClick += ListViewSessions_DoubleClick;
            mListViewSessions.KeyDown += ListViewSessions_KeyDown;
            // 
            // mColumnHeaderSessions
            // 
            resources.ApplyResources(mColumnHeaderSessions, "mColumnHeaderSessions");
            // 
            // mLabelSessions
            // 
            resources.ApplyResources(mLabelSessions, "mLabelSessions");
            mLabelSessions.Name = "mLabelSessions";
            // 
            // lbEcuId
            // 
            resources.ApplyResources(lbEcuId, "lbEcuId");
            lbEcuId.BorderStyle = BorderStyle.Fixed3D;
            lbEcuId.Name = "lbEcuId";
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(tableLayoutPanel, "tableLayoutPanel");
            tableLayoutPanel.Controls.Add(mPanelSessions, 0, 0);
            tableLayoutPanel.Controls.Add(mPanelSecurityAccess, 0, 1);
            tableLayoutPanel.Controls.Add(mPanelEcuReset, 0, 2);
            tableLayoutPanel.Controls.Add(mPanelNormalComm, 0, 4);
            tableLayoutPanel.Controls.Add(mPanelDtcSettings, 0, 3);
            tableLayoutPanel.Controls.Add(mPanelNormalMode, 0, 5);
            tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // EcuControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tableLayoutPanel);
            MinimumSize = new Size(220, 500);
            Name = "EcuControl";
            Resize += EcuControl_Resize;
            mPanelNormalMode.ResumeLayout(false);
            mPanelNormalMode.PerformLayout();
            mPanelDtcSettings.ResumeLayout(false);
            mPanelDtcSettings.PerformLayout();
            mPanelNormalComm.ResumeLayout(false);
            mPanelNormalComm.PerformLayout();
            mPanelEcuReset.ResumeLayout(false);
            mPanelEcuReset.PerformLayout();
            mPanelSecurityAccess.ResumeLayout(false);
            mPanelSecurityAccess.PerformLayout();
            mPanelSessions.ResumeLayout(false);
            mPanelSessions.PerformLayout();
            tableLayoutPanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion Component Designer generated code
    }
}
