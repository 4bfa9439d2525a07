namespace Vector.Diagnostics.Interfaces
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    /// <summary>
    /// The diagnostic framework's view of one ECU, as the ECU control panel shows and commands it.
    /// The embedding application implements it.
    /// </summary>
    public interface IDfwStateControl
    {
        /// <summary>
        /// Returns the name/ID of the ECU.
        /// </summary>
        string GetEcuId();

        /// <summary>
        /// Is the ECU functionally addressed?
        /// </summary>
        bool IsFunctional();

        /// <summary>
        /// Returns the names of the available sessions/diagnostic modes.
        /// </summary>
        IList<string> GetSessionServices();

        /// <summary>
        /// Returns the available security-access levels.
        /// </summary>
        IList<SecurityLevel> GetSecurityLevelList();

        /// <summary>
        /// Returns the names of the available ECU reset services.
        /// </summary>
        IList<string> GetEcuResetServices();

        /// <summary>
        /// Activates the passed session/diagnostic mode.
        /// </summary>
        void SetSession(string session);

        /// <summary>
        /// Performs the passed ECU reset.
        /// </summary>
        void SetEcuReset(string ecuReset);

        /// <summary>
        /// Unlocks the ECU with the passed security-access level.
        /// </summary>
        Task UnlockEcuAsync(int securityLevel, string key);

        /// <summary>
        /// These five answers decide whether EcuControl enables the matching button, or the
        /// normal-mode panel for ReturnToNormalMode. A false answer disables only that one.
        /// </summary>
        bool IsDisableNormalCommAvailable();

        bool IsEnableNormalCommAvailable();

        bool IsDisableDtcSettingsAvailable();

        bool IsEnableDtcSettingsAvailable();

        bool IsReturnToNormalModeAvailable();

        /// <summary>
        /// Enables (true) or disables (false) the DTC settings.
        /// </summary>
        void EnableDtcSettings(bool enable);

        /// <summary>
        /// Enables (true) or disables (false) the normal communication.
        /// </summary>
        void EnableNormalComm(bool enable);

        /// <summary>
        /// Given by the return-to-normal-mode button.
        /// </summary>
        void ReturnToNormalMode();
    }

    /// <summary>
    /// One security-access level of an ECU.
    /// </summary>
    public class SecurityLevel
    {
        /// <summary>
        /// Shown in hex with the description, e.g. 0x1A and "Programming" give "[Level 0x1A]
        /// Programming". It is passed to UnlockEcuAsync as the plain int 26.
        /// </summary>
        public int securityLevel;

        public string securityLevelDescription;

        /// <summary>
        /// Becomes the tooltip of the level's row.
        /// </summary>
        public string securityLevelInfo;
    }
}
