namespace UPTX
{
    /// <summary>DO-Typ einer Variable; Dateien speichern die Zahl (ältere den Namen).</summary>
    public enum DOTYPE
    {
        NONE = 0,
        CU = 1,
        NCU = 2,
        NX = 3,
        STORE = 9,
        CULINK = 10
    }
}
