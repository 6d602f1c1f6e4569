using System.Collections.Specialized;
using System.Configuration;

namespace UPTX.Properties
{
    /// <summary>Benutzereinstellungen: zuletzt geöffnete Dateien und das letzte Verzeichnis.</summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized marks this single shared instance so its property access is locked, which
        /// makes Default safe to use from more than one thread.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting]
        public StringCollection MruOpen
        {
            get
            {
                // The setting has no default value, so the first read stores an empty collection,
                // and later additions to the returned collection are kept until Save.
                if (this["MruOpen"] == null) this["MruOpen"] = new StringCollection();
                return (StringCollection)this["MruOpen"];
            }
        }

        [UserScopedSetting]
        public string DirectoryForUvdFiles
        {
            get { return (string)this["DirectoryForUvdFiles"]; }
            set { this["DirectoryForUvdFiles"] = value; }
        }
    }
}
