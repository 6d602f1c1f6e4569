// Stand-in for the maker's library UPRes, which cannot be had.
using System.Drawing;

namespace UPRes
{
    public static class StringsUPT
    {
        public static string VerifyDOVarMsg => "Ungültiger Variablenname";
        public static string VerifyDOVarMin => "Der Variablenname muss mindestens 2 Zeichen lang sein.";
        public static string VerifyDOVarInvalideInfoFormat(string name) => string.Format("Der Variablenname '{0}' ist ungültig: 2 bis 25 Zeichen, zuerst ein Buchstabe oder '_', dann Buchstaben, Ziffern oder '_'.", name);
        public static string VerifyDONameMsg => "DO-Name zu lang";
        public static string VerifyDONameMaxInfoFormat(string doName) => string.Format("Der DO-Name '{0}' ist länger als 25 Zeichen.", doName);
        public static string VerifyDONameStartsEndsBlankMsg => "Leerzeichen am Anfang oder Ende des DO-Namens";
        public static string VerifyDONameStartsEndsBlankInfoFormat(string doName) => string.Format("Der DO-Name '{0}' beginnt oder endet mit einem Leerzeichen.", doName);
        public static string VerifyDOTypeMsg => "DO-Typ fehlt";
        public static string VerifyDOTypeMissingInfo => "Bitte einen DO-Typ auswählen.";
        public static string VerifyDONrMsg => "Ungültige DO-Nummer";
        public static string VerifyDONrRangeOldInfo => "Die DO-Nummer muss zwischen 1 und 54 liegen oder 61 bzw. 62 sein.";
        public static string VerifyLinkDOVarFileNotExistsMsg => "Verknüpfte DO-Variablendatei fehlt";
        public static string VerifyLinkDOVarFileNotExistsInfoFormat(string path) => string.Format("Die verknüpfte Datei '{0}' existiert nicht.", path);
        public static string VersError => "Die Versionsangabe der Datei ist ungültig.";
        public static string VersDOVarListNewFormat(string appVersion, string currentVersion) => string.Format("Die DO-Variablenliste wurde mit einer neueren Programmversion ({0}) erstellt. Unterstützt wird das Dateiformat bis Version {1}.", appVersion, currentVersion);
        public static string VersConvertDOVarListFormat(string fileName, string appVersion) => string.Format("Die DO-Variablenliste '{0}' stammt aus einer älteren Programmversion ({1}) und wird in das aktuelle Format umgewandelt. Fortfahren?", fileName, appVersion);
        public static string InvalideLinkDOVarFileFormat(string name) => string.Format("Die DO-Variablenliste '{0}' kann nicht verknüpft werden.", name);
        public static string MissingVarnameInDOVarFile => "Mindestens einer DO-Variablen fehlt der Variablenname.";
        public static string MultipleVarnameInDOVarFileFormat(string name) => string.Format("Der Variablenname '{0}' kommt mehrfach vor.", name);
        public static string FileNoVarFormat(string path) => string.Format("Die Datei '{0}' enthält keine DO-Variablen.", path);
        public static string FileProtectedFormat(string path) => string.Format("Die Datei '{0}' ist schreibgeschützt.", path);
        public static string FileNotExistsFormat(string path) => string.Format("Die Datei '{0}' existiert nicht.", path);
        public static string DOVarErrors => "Die DO-Variablenliste enthält Fehler.";
        public static string DOList => "DO-Variablenliste";
        public static string MruOpenFileNotExistsFormat(string path) => string.Format("Die Datei '{0}' existiert nicht mehr. Aus der Liste der zuletzt geöffneten Dateien entfernen?", path);
        public static string DOVarToName => "Den DO-Namen aller Variablen auf den Variablennamen setzen?";
        public static string DOVarListExistsImport => "Die Liste enthält bereits DO-Variablen. Sie werden durch die importierten Variablen ersetzt.";
        public static string DOVarLink => "DO-Variablenliste verknüpfen";
        public static string DOVarOpenImportUVDXFilter => "DO-Variablen gepackt (*.uvdx)|*.uvdx";
        public static string DOVarOpenImportUVDFilter => "DO-Variablen (*.uvd)|*.uvd";
        public static string DOVarListExistsLink => "Die vorhandenen DO-Variablen werden durch die Verknüpfung ersetzt.";
        public static string DOVarListExistsExtendDelDats => "Die zugehörigen Daten werden dabei ebenfalls gelöscht.";
        public static string DOVarExistsFormat(string name) => string.Format("Die Variable '{0}' existiert bereits.", name);
        public static string DOVarCut => "Die markierten DO-Variablen ausschneiden?";
        public static string DOVarDel => "Die markierten DO-Variablen löschen?";
        public static string DoVarDelAdviceDelData => "Hinweis: Die zugehörigen Daten werden ebenfalls gelöscht.";
        public static string DOVarOpen => "DO-Variablenliste öffnen";
        public static string DOVarImport => "DO-Variablen importieren";
        public static string DOVarSave => "DO-Variablenliste speichern";
        public static string DOVarExport => "DO-Variablen exportieren";
        public static string DOVarSaveExportFilter => "DO-Variablen gepackt (*.uvdx)|*.uvdx|DO-Variablen (*.uvd)|*.uvd";
        public static string OverwriteFileFormat(string path) => string.Format("Die Datei '{0}' existiert bereits. Überschreiben?", path);
        public static string SaveChangeToDOList => "Änderungen an der DO-Variablenliste speichern?";
    }

    public static class Strings
    {
        public static string InvalideFile => "Die Datei ist ungültig.";
        public static string InvalideFormatFormat(object value) => string.Format("Der Wert '{0}' hat ein ungültiges Format.", value);
        public static string LinkExtNoAccess => "Auf die verknüpfte Datei kann nicht zugegriffen werden.";
    }

    public static class StringsUPX
    {
        public static string SaveInExtFormat(string path) => string.Format("Änderungen in der verknüpften Datei '{0}' speichern?", path);
    }

    public static class Images
    {
        private static readonly Bitmap _doWithoutData = new Bitmap(16, 16);
        public static Bitmap DOWITHOUTDATA => _doWithoutData;
    }
}
