using System.Configuration;

namespace ZALDATIX.ERP.TabletApplication.Properties
{
    /// <summary>
    /// The user settings of the program, carried over from the previous version by Upgrade().
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the single shared instance so it can be read and written from several
        /// threads.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// True until the settings of the previous version have been carried over, once, at the first start of this version.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool UpgradeRequired
        {
            // The settings key must equal the property name. nameof keeps the two in step on a
            // rename.
            get => (bool)this[nameof(UpgradeRequired)];
            set => this[nameof(UpgradeRequired)] = value;
        }
    }
}
