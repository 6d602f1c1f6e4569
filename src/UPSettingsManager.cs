namespace UPTX
{
    /// <summary>Speichert die Benutzereinstellungen des Programms.</summary>
    public static class UPSettingsManager
    {
        public static void Save()
        {
            Properties.Settings.Default.Save();
        }
    }
}
