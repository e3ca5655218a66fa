using System.Configuration;

namespace ZALDATIX.ERP.TabletApplication.Properties
{
    /// <summary>
    /// The user settings of the program, carried over from the previous version by Upgrade().
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());
    }
}
