// Example of an embedding application: a Form holding the EcuControl. ExampleController stands in for the
// diagnostic framework and one physically addressed ECU; it writes each command it is given to the console.
namespace Vector.EcuControl.Example
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using Vector.Diagnostics.Interfaces;

    /// <summary>
    /// Answers every query with fixed values and prints each command it receives, so the panel can
    /// be tried without an ECU.
    /// </summary>
    internal class ExampleController : IDfwStateControl
    {
        public string GetEcuId() => "Door_Left (0x0740)";

        /// <summary>
        /// Returning false keeps the security and reset lists usable; the tests show a functionally
        /// addressed ECU gets both lists disabled with the message "Not supported for functional
        /// communication".
        /// </summary>
        public bool IsFunctional() => false;

        public IList<string> GetSessionServices() => new[] { "Default session", "Programming session", "Extended session" };

        /// <summary>
        /// The panel labels each row from these fields, for example "[Level 0x01] Diagnostics", and
        /// shows securityLevelInfo as the row's tooltip.
        /// </summary>
        public IList<SecurityLevel> GetSecurityLevelList() => new[]
        {
            new SecurityLevel { securityLevel = 0x01, securityLevelDescription = "Diagnostics", securityLevelInfo = "Seed/key for level 0x01" },
            new SecurityLevel { securityLevel = 0x11, securityLevelDescription = "Programming", securityLevelInfo = "Seed/key for level 0x11" },
        };

        public IList<string> GetEcuResetServices() => new[] { "Hard reset", "Soft reset" };

        public void SetSession(string session) => Console.WriteLine("SetSession({0})", session);

        public void SetEcuReset(string ecuReset) => Console.WriteLine("SetEcuReset({0})", ecuReset);

        public Task UnlockEcuAsync(int securityLevel, string key)
        {
            // The {0:X2} format prints the level as two upper-case hex digits, so level 17 is
            // printed as 0x11.
            Console.WriteLine("UnlockEcuAsync(0x{0:X2}, \"{1}\")", securityLevel, key);
            // Nothing is awaited here, so an already completed task is returned.
            return Task.CompletedTask;
        }

        /// <summary>
        /// All five availability checks answer true, so every DTC, communication and normal-mode
        /// button starts enabled; the tests show that a false from IsEnableDtcSettingsAvailable
        /// disables its button.
        /// </summary>
        public bool IsDisableNormalCommAvailable() => true;

        public bool IsEnableNormalCommAvailable() => true;

        public bool IsDisableDtcSettingsAvailable() => true;

        public bool IsEnableDtcSettingsAvailable() => true;

        public bool IsReturnToNormalModeAvailable() => true;

        public void EnableDtcSettings(bool enable) => Console.WriteLine("EnableDtcSettings({0})", enable);

        public void EnableNormalComm(bool enable) => Console.WriteLine("EnableNormalComm({0})", enable);

        public void ReturnToNormalMode() => Console.WriteLine("ReturnToNormalMode()");
    }

    internal static class Program
    {
        /// <summary>
        /// WinForms needs a single-threaded COM apartment on the UI thread for dialogs, the
        /// clipboard and drag and drop.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            // With IsResizeable set, the control docks to fill its parent, so it follows the form
            // when the form is resized.
            var ecuControl = new EcuControl { IsResizeable = true };
            ecuControl.Initialize(new ExampleController());
            // The client area copies the control's current size, so the form opens fitted to the
            // panel.
            var form = new Form { Text = "ECU control", ClientSize = ecuControl.Size };
            form.Controls.Add(ecuControl);
            Application.Run(form);
        }
    }
}
