/*
 * Tests EcuControl, a WinForms panel that shows and commands one ECU through IDfwStateControl.
 * Each test builds a RecordingController whose fields choose its answers and passes it to
 * Initialize. It then finds child controls by their names and checks their texts, enabled state
 * and layout. Some tests drive the controls through protected event methods called by reflection
 * and compare the command strings the controller recorded. AssertList reads the message a
 * VListView shows from its "UserInformation" child, so these tests depend on the control names
 * used inside EcuControl and VListView.
 */
namespace Vector.EcuControl.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Reflection;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using Vector.DFS.CommonControls;
    using Vector.Diagnostics.Interfaces;
    using Xunit;

    public class EcuControlTests
    {
        /// <summary>
        /// Answers as its fields say and records each command it is given.
        /// </summary>
        private class RecordingController : IDfwStateControl
        {
            /// <summary>
            /// Holds the commands in the order given, each formatted like its call; a bool prints
            /// as True or False, for example "EnableDtcSettings(True)".
            /// </summary>
            public readonly List<string> Calls = new List<string>();
            /// <summary>
            /// Functional and EnableDtcSettingsAvailable are plain fields, so a test can change
            /// them after Initialize and have the control reread them.
            /// </summary>
            public bool Functional;
            public bool EnableDtcSettingsAvailable = true;
            public string[] Sessions = { "Default session", "Programming session", "Extended session" };
            public string[] Resets = { "Hard reset", "Soft reset" };
            /// <summary>
            /// 0x1A is 26 in decimal, which is why the unlock case expects "UnlockEcuAsync(26, )":
            /// interpolation prints the int in decimal, and the key prints as nothing.
            /// </summary>
            public SecurityLevel[] Levels =
            {
                new SecurityLevel { securityLevel = 0x01, securityLevelDescription = "Diagnostics", securityLevelInfo = "Level one" },
                new SecurityLevel { securityLevel = 0x1A, securityLevelDescription = "Programming", securityLevelInfo = "Level 26" },
            };

            public string GetEcuId() => "ECU_0x740";
            public bool IsFunctional() => this.Functional;
            /// <summary>
            /// Returns the arrays themselves, so replacing a field before Initialize changes what
            /// the control lists.
            /// </summary>
            public IList<string> GetSessionServices() => this.Sessions;
            public IList<SecurityLevel> GetSecurityLevelList() => this.Levels;
            public IList<string> GetEcuResetServices() => this.Resets;
            public void SetSession(string session) => this.Calls.Add($"SetSession({session})");
            public void SetEcuReset(string ecuReset) => this.Calls.Add($"SetEcuReset({ecuReset})");

            public Task UnlockEcuAsync(int securityLevel, string key)
            {
                this.Calls.Add($"UnlockEcuAsync({securityLevel}, {key})");
                return Task.CompletedTask;
            }

            public bool IsDisableNormalCommAvailable() => true;
            public bool IsEnableNormalCommAvailable() => true;
            public bool IsDisableDtcSettingsAvailable() => true;
            public bool IsEnableDtcSettingsAvailable() => this.EnableDtcSettingsAvailable;
            public bool IsReturnToNormalModeAvailable() => true;
            public void EnableDtcSettings(bool enable) => this.Calls.Add($"EnableDtcSettings({enable})");
            public void EnableNormalComm(bool enable) => this.Calls.Add($"EnableNormalComm({enable})");
            public void ReturnToNormalMode() => this.Calls.Add("ReturnToNormalMode()");
        }

        /// <summary>
        /// Searches every descendant; Single throws when the name matches no control or several,
        /// and the cast throws on another type, so each of these fails the test.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        /// <summary>
        /// Calls Control's protected handler by name, for example "OnDoubleClick", so the control's
        /// handlers run as they would for real input, with no window message involved.
        /// </summary>
        private static void Raise(Control control, string method, EventArgs e) =>
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });

        /// <summary>
        /// The list is disabled and shows the message, or, with null, enabled and without one.
        /// </summary>
        private static void AssertList(Control ecuControl, string listName, string message)
        {
            var list = Find<VListView>(ecuControl, listName);
            // Searches direct children only; SingleOrDefault yields null when no message control
            // exists, which is what a null message expects.
            Assert.Equal(message, list.Controls.Find("UserInformation", false).SingleOrDefault()?.Text);
            Assert.Equal(message == null, list.Enabled);
        }

        [Fact]
        public void ShowsTheStateOfOneEcu()
        {
            // Only the enable-DTC query is false, to show that just its button follows it.
            var controller = new RecordingController { EnableDtcSettingsAvailable = false };
            var ecuControl = new EcuControl();
            ecuControl.Initialize(controller);

            Assert.Equal("ECU_0x740", Find<Label>(ecuControl, "lbEcuId").Text);
            var sessions = Find<VListView>(ecuControl, "mListViewSessions").Items.Cast<ListViewItem>();
            Assert.Equal(controller.Sessions, sessions.Select(item => item.Text));
            Assert.Equal(controller.Sessions, sessions.Select(item => item.ToolTipText));
            var levels = Find<VListView>(ecuControl, "mListViewSecurity").Items.Cast<ListViewItem>();
            // A security row shows its level as two hex digits in brackets, then its description;
            // its tooltip is securityLevelInfo, while session rows repeat their own name.
            Assert.Equal(new[] { "[Level 0x01] Diagnostics", "[Level 0x1A] Programming" }, levels.Select(item => item.Text));
            Assert.Equal(new[] { "Level one", "Level 26" }, levels.Select(item => item.ToolTipText));
            Assert.Equal(controller.Resets, Find<VListView>(ecuControl, "mListViewEcuReset").Items.Cast<ListViewItem>().Select(item => item.Text));
            AssertList(ecuControl, "mListViewSessions", null);

            Assert.True(Find<Button>(ecuControl, "mButtonDisableDtcSettings").Enabled);
            Assert.False(Find<Button>(ecuControl, "mButtonEnableDtcSettings").Enabled);
            Assert.True(Find<Button>(ecuControl, "mButtonDisableNormalComm").Enabled);
            Assert.True(Find<Button>(ecuControl, "mButtonEnableNormalComm").Enabled);
            Assert.True(Find<Panel>(ecuControl, "mPanelNormalMode").Enabled);

            var sections = new[] { "Sessions", "SecurityAccess", "EcuReset", "DtcSettings", "NormalComm", "NormalMode" }
                .Select(name => Find<Panel>(ecuControl, "mPanel" + name)).ToList();
            // The six sections must stand top to bottom in exactly this order.
            Assert.Equal(sections.OrderBy(panel => panel.Top), sections);
            // Each section needs a bold, non-empty label as its heading.
            Assert.All(sections, panel => Assert.Contains(panel.Controls.OfType<Label>(), label => label.Font.Bold && label.Text != string.Empty));
        }

        [Fact]
        public void SaysWhatIsNotAvailable()
        {
            // With all three lists empty, each VListView is disabled and shows its own message.
            var controller = new RecordingController { Sessions = new string[0], Levels = new SecurityLevel[0], Resets = new string[0] };
            var ecuControl = new EcuControl();
            ecuControl.Initialize(controller);
            AssertList(ecuControl, "mListViewSessions", "No sessions/diagnostic modes available");
            AssertList(ecuControl, "mListViewSecurity", "No security levels available");
            AssertList(ecuControl, "mListViewEcuReset", "No ECU reset services available");

            // A second Initialize replaces the first controller; functional addressing leaves
            // sessions usable but blocks security access and reset.
            controller = new RecordingController { Functional = true };
            ecuControl.Initialize(controller);
            AssertList(ecuControl, "mListViewSessions", null);
            AssertList(ecuControl, "mListViewSecurity", "Not supported for functional communication");
            AssertList(ecuControl, "mListViewEcuReset", "Not supported for functional communication");

            controller.Functional = false;
            // UpdateEcuControl rereads the controller already held, so the changed field takes
            // effect without a new Initialize.
            ecuControl.UpdateEcuControl();
            AssertList(ecuControl, "mListViewSecurity", null);
            AssertList(ecuControl, "mListViewEcuReset", null);

            // With null the panel shows "No device", disables every command button, and disables
            // the normal-mode panel as a whole.
            ecuControl.Initialize(null);
            Assert.Equal("No device", Find<Label>(ecuControl, "lbEcuId").Text);
            AssertList(ecuControl, "mListViewSessions", "No sessions/diagnostic modes available");
            AssertList(ecuControl, "mListViewSecurity", "No security levels available");
            AssertList(ecuControl, "mListViewEcuReset", "No ECU reset services available");
            Assert.All(
                new[] { "mButtonDisableDtcSettings", "mButtonEnableDtcSettings", "mButtonDisableNormalComm", "mButtonEnableNormalComm" },
                name => Assert.False(Find<Button>(ecuControl, name).Enabled));
            Assert.False(Find<Panel>(ecuControl, "mPanelNormalMode").Enabled);
        }

        [Theory]
        [InlineData("mListViewSessions", "SetSession(Extended session)")]
        [InlineData("mListViewSecurity", "UnlockEcuAsync(26, )")]
        [InlineData("mListViewEcuReset", "SetEcuReset(Soft reset)")]
        public void DoubleClickReturnOrSpaceCommandsTheSelectedRow(string listName, string call)
        {
            var controller = new RecordingController();
            var ecuControl = new EcuControl();
            ecuControl.Initialize(controller);
            ecuControl.CreateControl(); // the list keeps its selection in its window
            var list = Find<VListView>(ecuControl, listName);
            var first = list.Items[0];
            var last = list.Items[list.Items.Count - 1];

            // With no row selected, a double-click commands nothing.
            Raise(list, "OnDoubleClick", EventArgs.Empty);
            Assert.Empty(controller.Calls);

            first.Selected = true;
            Raise(list, "OnDoubleClick", EventArgs.Empty);
            // The commanded row is marked with the Control system colour, and " (" plus extra text
            // is appended to its tooltip.
            Assert.Equal(SystemColors.Control, first.BackColor);
            Assert.StartsWith(first.Text + " (", first.ToolTipText);

            // Return and Space each command the selected last row, but A does not, so the total is
            // three calls: one double-click and two keys.
            foreach (var key in new[] { Keys.Return, Keys.Space, Keys.A })
            {
                last.Selected = true;
                Raise(list, "OnKeyDown", new KeyEventArgs(key));
            }

            // The last call names the last row: "Extended session", level 26 or "Soft reset".
            Assert.Equal(call, controller.Calls.Last());
            Assert.Equal(3, controller.Calls.Count);
            Assert.Equal(SystemColors.Control, last.BackColor);
            // The mark moves to the newest commanded row, and the first row gets back the list's
            // colour and its plain tooltip.
            Assert.Equal(list.BackColor, first.BackColor);
            Assert.Equal(first.Text, first.ToolTipText);
        }

        [Theory]
        [InlineData("mButtonEnableDtcSettings", "EnableDtcSettings(True)")]
        [InlineData("mButtonDisableDtcSettings", "EnableDtcSettings(False)")]
        [InlineData("mButtonEnableNormalComm", "EnableNormalComm(True)")]
        [InlineData("mButtonDisableNormalComm", "EnableNormalComm(False)")]
        [InlineData("mButtonReturnToNormalMode", "ReturnToNormalMode()")]
        public void ButtonsCommandTheController(string buttonName, string call)
        {
            var controller = new RecordingController();
            var ecuControl = new EcuControl();
            ecuControl.Initialize(controller);

            Find<Button>(ecuControl, buttonName).PerformClick();

            // Each button sends exactly one command, with the expected argument and nothing else.
            Assert.Equal(new[] { call }, controller.Calls);
        }

        [Fact]
        public void EmbedsFixedOrResizable()
        {
            var ecuControl = new EcuControl { IsResizeable = true };
            Assert.Equal(DockStyle.Fill, ecuControl.Dock);
            // Resizable mode docks the control to fill its parent and sets a minimum size of 220
            // by 500.
            Assert.Equal(new Size(220, 500), ecuControl.MinimumSize);

            ecuControl.Size = new Size(400, 700);
            Assert.All(new[] { "mListViewSessions", "mListViewSecurity", "mListViewEcuReset" }, name =>
            {
                var list = Find<VListView>(ecuControl, name);
                // After a resize, each list's first column is as wide as the list's client area.
                Assert.Equal(list.ClientSize.Width, list.Columns[0].Width);
            });

            ecuControl.IsResizeable = false;
            Assert.Equal(DockStyle.None, ecuControl.Dock);
            // Turning resizing off undocks the control and returns it to the fixed 220 by 500
            // size.
            Assert.Equal(new Size(220, 500), ecuControl.Size);
        }
    }
}
