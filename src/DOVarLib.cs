/*
 * Holds an ordered list of DOVar entries and reads and writes it in two formats chosen by file
 * extension. One is a flat XML file with a "dovars" root and one serialized element per variable;
 * the other is a ".uvdx" archive packed from a temporary folder holding a single "uvdx.xml" with
 * revision attributes. Flat-file reading builds a separate list first and hands it to importList,
 * whose addVar rules decide per variable whether to add, rename, update or drop it. Names stay
 * unique through GenerateVarName unless the owning handler is linked, and the library must sit
 * under a DOVarHandler that ParentHandler can find.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using Arc;
using UpControlLib;
using UPRes;
using UzLib.Uz;

namespace UPTX
{
    [Serializable]
    [DebuggerDisplay("{this.GetType()} Name={Name} Vars:{Vars.Count}")]
    public class DOVarLib : DOVarObject, ILorvaraRevisionInfo
    {
        /// <summary>
        /// Ordered variable list; its SyncRoot guards removal, reset, the modified check and
        /// additions made by addVar.
        /// </summary>
        protected DOVarList _vars;

        #region Members for ILorvaraRevisionInfo
        /// <summary>
        /// Revision fields carried by the archive format; Comment, UserVersion and SourcePath mark
        /// the library modified when changed, Who and When do not.
        /// </summary>
        private string _errorMsg;
        private string _comment;
        private string _who;
        private string _when;
        private string _userVersion;
        private string _sourcePath;
        #endregion

        /// <summary>
        /// Only the parent is set here; DOVarHandler passes itself.
        /// </summary>
        public DOVarLib(TopoObject parent)
        {
            _vars = new DOVarList();
            ParentObject = parent;
        }

        #region Props
        public DOVarList Vars
        {
            get { return _vars; }
        }

        public DOVarHandler ParentHandler
        {
            get
            {
                TopoObject parentObject = ParentObject;
                // Walks up through any intermediate parents to the first DOVarHandler and returns
                // null if none is found.
                while (parentObject != null && !(parentObject is DOVarHandler))
                {
                    parentObject = parentObject.ParentObject;
                }
                return parentObject as DOVarHandler;
            }
        }
        #endregion

        #region IDOVarObject
        public override void ResetModified()
        {
            base.ResetModified();
            // Each variable's flag is reset under the list lock, after the library's own.
            lock (_vars.SyncRoot)
            {
                _vars.ForEach(var => var.ResetModified());
            }
        }

        public override void SetModified()
        {
            base.SetModified();
        }
        #endregion

        #region Props ILorvaraRevisionInfo
        public string ErrorMsg
        {
            get { return _errorMsg; }
            set { _errorMsg = value; }
        }
        #endregion
        public override void SetParents()
        {
            // Null entries are skipped; every other variable is pointed back at this library and
            // asked to set its own parents.
            Vars.ForEach((var) =>
            {
                if (var != null)
                {
                    var.ParentLib = this;
                    var.SetParents();
                }
            });
        }

        /// <summary>
        /// Compared with a file's "version" attribute on import and written as that attribute on
        /// export; each read returns a new instance.
        /// </summary>
        public static Version CurrentVersion
        {
            get { return new Version("4.7.0.0"); }
        }

        #region Import
        public bool ImportFile(string path, bool link)
        {
            // The regex is case-insensitive and unanchored, so ".UVDX" takes the archive path
            // while ".uvd" or no extension takes the XML path.
            if (Regex.IsMatch(Path.GetExtension(path), "\\.uvdx", RegexOptions.IgnoreCase))
            {
                return importUVDX(path, link);
            }
            return importUVD(path, link);
        }

        /// <summary>
        /// DOVar 
        /// </summary>
        /// <param name="vars">LIST</param>
        public virtual bool ImportList(DOVarList vars)
        {
            // Non-link merge: a same-named variable with equal properties is updated in place, and
            // new names are added.
            return importList(vars, false);
        }
        #endregion

        #region Export
        public virtual void AddVar(DOVar var)
        {
            InsertVar(_vars.Count, var);
        }

        public virtual void InsertVar(int idx, DOVar var)
        {
            // Outside a linked handler, a missing or already used name is replaced with a
            // generated one; in a linked handler names are kept as they come. ParentHandler must
            // be non-null here, or this throws.
            if (!ParentHandler.IsRef)
            {
                if (var.Name == null || Vars.ContainsVar(var.Name))
                {
                    var.Name = GenerateVarName(var);
                }
            }
            _vars.Insert(idx, var);
            var.ParentLib = this;
        }

        public virtual void RemoveVar(DOVar var)
        {
            // Removal takes the list lock, so it waits for a Verify, ResetModified or
            // IsSubModified pass in progress.
            lock (_vars.SyncRoot)
            {
                Vars.Remove(var);
            }
        }

        public virtual bool ExportFile(string fileName)
        {
            // Same extension test as ImportFile.
            if (Regex.IsMatch(Path.GetExtension(fileName), "\\.uvdx", RegexOptions.IgnoreCase))
            {
                return exportUVDX(fileName);
            }
            return exportUVD(fileName);
        }

        /// <summary>
        /// XMLXmlDocument
        /// </summary>
        /// <param name="xtw">XmlTextWriter</param>
        /// <returns>Trueたら成功</returns>
        public bool Export(XmlTextWriter xtw)
        {
            try
            {
                // The override hides DOVar's DONrXML member and is applied only to CULINK
                // variables, so that member is left out of their elements but kept for every other
                // type.
                var attrs = new XmlAttributes();
                var attrOvrds = new XmlAttributeOverrides();
                attrs.XmlIgnore = true;
                attrOvrds.Add(typeof(DOVar),"DONrXML", attrs);

                xtw.Formatting = Formatting.Indented;

                xtw.WriteStartDocument();
                xtw.WriteStartElement("dovars");
                // importUVD compares this value with CurrentVersion to decide whether to warn or
                // offer conversion.
                xtw.WriteAttributeString("version", CurrentVersion.ToString());
                xtw.WriteAttributeString("appVersion", "4.8.1.1");
                xtw.WriteAttributeString("build", "002");
                // false.ToString() gives "False", lowered here to "false".
                xtw.WriteAttributeString("preliminary", false.ToString().ToLower());
                foreach (DOVar var in _vars)
                {
                    if (var.DOType == DOTYPE.CULINK)
                    {
                        UpSerial.ToXmlTag(var, var.GetType(),attrOvrds).WriteTo(xtw);
                    }
                    else
                    {
                        UpSerial.ToXmlTag(var, var.GetType()).WriteTo(xtw);
                    }
                }
                xtw.WriteEndElement();
                xtw.WriteEndDocument();
                return true;
            }
            catch (Exception exp)
            {
                // Any failure goes to the message handler, whose return value becomes this
                // method's result.
                return _msg.ExceptionExHandler(exp.Message, exp);
            }
        }
        #endregion

        public virtual void Clear()
        {
            // Reset through the setter, so the library is marked modified when it had a path.
            SourcePath = null;
            // Removes from the front one at a time, so each removal takes the list lock through
            // RemoveVar.
            while (Vars.Count > 0)
            {
                RemoveVar(Vars[0]);
            }
        }

        public string GenerateVarName(DOVar var)
        {
            // An existing non-empty name is kept as the base and gets a suffix only if it is
            // already taken.
            string body = var.Name;
            if (string.IsNullOrEmpty(body))
            {
                if (var.DOName != null)
                {
                    // Anything other than a digit, letter or underscore becomes an underscore,
                    // e.g. DOName "Door Open-1" gives "Door_Open_1". If DOVar.IsValideVarName
                    // rejects the result, it gets the "dovar_" prefix.
                    body = Regex.Replace(var.DOName, "[^0-9A-Z_]", "_", RegexOptions.IgnoreCase);
                    if (!DOVar.IsValideVarName(body))
                    {
                        body = string.Format("dovar_{0}", body);
                    }
                }
                else if (var.DONr != null)
                {
                    // With no DOName, the number is used instead, e.g. DONr 12 gives "dovar_DO12".
                    body = string.Format("dovar_DO{0}", var.DONr);
                }
                else
                {
                    body = "dovar";
                }
            }
            string name = body;
            uint counter = 0;
            // Adds a counter suffix until the name is free. For example, if "dovar" and "dovar_1"
            // are both taken, the result is "dovar_2".
            // Names over 24 characters are cut back to 24 by removing the characters just before
            // the last one, so the last character stays. A 26-character name loses characters 23
            // and 24. The shortened name is the one checked for uniqueness.
            do
            {
                if (counter > 0)
                {
                    name = body + counter.ToString("_#");
                }
                if (name.Length > 24)
                {
                    name = name.Remove(name.Length - 1 - (name.Length - 24), name.Length - 24);
                }
            }
            while (_vars.ContainsVar(name) && counter++ < uint.MaxValue);
            return name;
        }

        #region IDOVarObject
        public override bool IsSubModified()
        {
            lock (_vars.SyncRoot)
            {
                // True if any variable is modified itself or reports modified children; the
                // library's own flag is not part of this check.
                return Vars.Exists(var => var.Modified || var.IsSubModified());
            }
        }
        #endregion

        #region Serialize ImportExport
        /// <summary>
        /// UVDfile import
        /// </summary>
        /// <param name="path">path</param>
        /// <param name="link">trueたらLink</param>
        /// <returns></returns>
        private bool importUVD(string path, bool link)
        {
            bool no_error = true;
            FileStream stm = null;
            XmlDocument doc = new XmlDocument();
            DOVarList vars = new DOVarList();
            string appVersion;
            bool hasVersion;
            Version fileVersion = null;
            try
            {
                // Opened read-only with ReadWrite sharing, so a file another process holds open
                // for writing can still be read.
                stm = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                stm.Seek(0, SeekOrigin.Begin);
                doc.PreserveWhitespace = false;
                doc.Load(stm);
                if (doc.DocumentElement != null)
                {
                    appVersion = doc.DocumentElement.GetAttribute("appVersion");
                    string s = doc.DocumentElement.GetAttribute("version");
                    hasVersion = !string.IsNullOrEmpty(s);
                    bool go_on = true;
                    if (hasVersion)
                    {
                        try
                        {
                            fileVersion = new Version(s);
                        }
                        catch
                        {
                            go_on = _msg.ErrorHandler(StringsUPT.VersError);
                        }
                        // A file in a newer format goes to the error handler, whose answer decides
                        // whether loading continues.
                        if (fileVersion > CurrentVersion )
                        {
                            go_on = _msg.ErrorHandler(StringsUPT.VersDOVarListNewFormat(appVersion, CurrentVersion.ToString()));
                        }
                    }
                    // Older or unversioned files prompt for conversion, unless the parent is a
                    // loader not in edit mode, in which case they load without asking. The
                    // prompt's answer replaces any earlier go_on value.
                    if (!hasVersion || fileVersion < CurrentVersion)
                    {
                        if (!(ParentObject is UVDRefLoader) || (ParentObject as UVDRefLoader).EditMode)
                        {
                            string msg = StringsUPT.VersConvertDOVarListFormat(Path.GetFileName(path), appVersion);
                            go_on = _msg.OkCancelHandler(msg) == System.Windows.Forms.DialogResult.OK;
                        }
                    }
                    if (!go_on)
                    {
                        return false;
                    }
                    // Type conversion is applied to the whole document before any element is
                    // deserialized.
                    DOVar.ConvertDOType(doc);
                    foreach (XmlElement var in doc.DocumentElement.SelectNodes("dovar"))
                    {
                        DOVar dovar = getDOVarFromXmlElement(var);
                        // CULINK variables never keep a DONr from the file.
                        if (dovar.DOType == DOTYPE.CULINK)
                        {
                            dovar.DONr = null;
                        }
                        if (link)
                        {
                            // An unnamed or repeated name aborts the whole load with an error,
                            // e.g. two "dovar" elements both named "Pump" fail at the second one.
                            if (string.IsNullOrEmpty(dovar.Name))
                            {
                                _msg.ErrorHandler(string.Format("{0}\r\n\r\n{1}", StringsUPT.InvalideLinkDOVarFileFormat(Path.GetFileNameWithoutExtension(path)), StringsUPT.MissingVarnameInDOVarFile));
                                return false;
                            }

                            if (vars.ContainsVar(dovar))
                            {
                                _msg.ErrorHandler(string.Format("{0}\r\n\r\n{1}", StringsUPT.InvalideLinkDOVarFileFormat(Path.GetFileNameWithoutExtension(path)), StringsUPT.MultipleVarnameInDOVarFileFormat(dovar.Name)));
                                return false;
                            }
                        }
                        vars.Add(dovar);
                    }
                    // When linking, the library is emptied only after the version and name checks
                    // pass, so a cancelled or refused load leaves the current variables in place.
                    if (link)
                    {
                        Clear();
                    }
                }
                // A file with no "dovar" elements, or with no root element, ends here with an
                // information message and false.
                if (vars.Count > 0)
                {
                    // Stored in the field, bypassing the SourcePath setter, so this does not mark
                    // the library modified.
                    _sourcePath = path;
                    return importList(vars, link);
                }
                else
                {
                    _msg.InformationHandler(StringsUPT.FileNoVarFormat(path));
                    return false;
                }
            }
            catch (Exception exp)
            {
                // A parse or IO failure is reported and gives false; the finally block closes the
                // stream on every path.
                _msg.ExceptionExHandler(Strings.InvalideFile, exp);
                no_error = false;
            }
            finally
            {
                if (stm != null)
                {
                    stm.Close();
                }
            }
            return no_error;
        }

        /// <summary>
        /// Virtual hook so derived libraries can deserialize a different DOVar type.
        /// </summary>
        protected virtual DOVar getDOVarFromXmlElement(XmlElement xe)
        {
            return UpSerial.FromXmlTag(xe, typeof(DOVar)) as DOVar;
        }

        /// <summary>
        /// DOVarLibをUVDファイルにExport
        /// </summary>
        /// <param name="fileName">UVDFileName</param>
        /// <returns>TrueたらSuccess</returns>
        private bool exportUVD(string fileName)
        {
            // A read-only target is refused with a warning before any writer is created.
            if (canWriteFile(fileName))
            { 
                XmlTextWriter xtw = null;
                try
                {
                    xtw = new XmlTextWriter(fileName, System.Text.Encoding.UTF8);
                    if (!Export(xtw))
                    {
                        return false;
                    }
                    // The source path is updated only after a successful write.
                    _sourcePath = fileName;
                    return true;
                }
                catch (Exception exp)
                {
                    return _msg.ExceptionExHandler(exp.Message, exp);
                }
                finally
                {
                    if (xtw != null)
                    {
                        xtw.Close();
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// DOVarLibUVDXファイルにExport
        /// </summary>
        /// <param name="fileName">UVDXFileName</param>
        /// <returns>TrueたSuccess</returns>
        private bool exportUVDX(string fileName)
        {
            // Both this class's read-only check and FileHandling.CanWriteFile must pass.
            if (canWriteFile(fileName) && FileHandling.CanWriteFile(fileName))
            {
                // The fixed "UVDX" folder under the global temp directory is wiped, recreated,
                // filled with uvdx.xml and packed; importUVDX uses the same folder.
                var work = Path.Combine(UpStuff.GetGlobalTempDirectory(), "UVDX");
                try
                {
                    if (Directory.Exists(work))
                    {
                        Directory.Delete(work, true);
                    }
                    Directory.CreateDirectory(work);
                    using (FileStream stm = File.Create(Path.Combine(work, "uvdx.xml")))
                    {
                        // The using block closes the XML stream before the folder is packed.
                        if (!exportToUVDX(stm))
                        {
                            return false;
                        }
                        _sourcePath = fileName;
                    }
                    // A pack result of 0 counts as success.
                    return LorvaraArc.PackUZ(fileName, work) == 0;
                }
                catch (Exception exp)
                {
                    return _msg.ExceptionHandler(exp.Message);
                }
                finally
                {
                    // The work folder is removed on every path, failures included.
                    if (Directory.Exists(work))
                    {
                        Directory.Delete(work, true);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// UVDXFileimport
        /// </summary>
        /// <param name="path">importファイル名</param>
        /// <param name="link">trueたらLink</param>
        /// <returns>TrueたらSuccess</returns>
        private bool importUVDX(string path, bool link)
        {
            var work = Path.Combine(UpStuff.GetGlobalTempDirectory(), "UVDX");
            try
            {
                if (Directory.Exists(work))
                {
                    Directory.Delete(work, true);
                }
                // Unpacking returns 0 on success; any other result gives false without touching
                // the library.
                if (LorvaraArc.UnpackUZ(path, work) == 0)
                {
                    // The archive must hold uvdx.xml at its top level; if that file is missing,
                    // the open throws and the error goes through the handler.
                    using (FileStream stm = File.OpenRead(Path.Combine(work, "uvdx.xml")))
                    {
                        if (importFromUVDX(stm))
                        {
                            _sourcePath = path;
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception exp)
            {
                return _msg.ExceptionHandler(exp.Message);
            }
            finally
            {
                if (Directory.Exists(work))
                {
                    Directory.Delete(work, true);
                }
            }
        }

        /// <summary>
        /// UVDXFile(Stream)からimport
        /// </summary>
        /// <param name="stream">importファイルの内容をStream</param>
        /// <returns>TrueたらSuccess</returns>
        protected virtual bool importFromUVDX(Stream stream)
        {
            try
            {
                using (UpCursor.WaitCursor)
                {
                    uint val;
                    ushort nr;
                    var doc = new XmlDocument();
                    doc.PreserveWhitespace = false;
                    doc.Load(stream);
                    // The query finds the element at any depth; if there is none, the next line
                    // throws and the import fails before Clear runs.
                    var doaxcomplist = doc.SelectSingleNode("//doaxcomplist");
                    var doNodes = doaxcomplist.SelectNodes("do");
                    // Importing an archive replaces the library's contents. It does not merge with
                    // what is already there; a file that cannot be read leaves them in place.
                    this.Clear();

                    // Copied through the setters, so a changed UserVersion or Comment marks the
                    // library modified; a missing attribute reads as an empty string.
                    When = doc.DocumentElement.GetAttribute("modified");
                    Who = doc.DocumentElement.GetAttribute("user");
                    UserVersion = doc.DocumentElement.GetAttribute("userVersion");
                    Comment = doc.DocumentElement.GetAttribute("comment");

                    foreach (XmlElement doNode in doNodes)
                    {
                        DOVar var = new DOVar();
                        var.DOVarName = doNode.GetAttribute("dovar");
                        var.DOName = doNode.GetAttribute("doname");
                        // A missing or unparsable dotype or donr leaves the new DOVar's default;
                        // dotype is read as an unsigned number to match exportToUVDX.
                        if (uint.TryParse(doNode.GetAttribute("dotype"), out val))
                        {
                            var.DOType = (DOTYPE)val;
                        }
                        if (ushort.TryParse(doNode.GetAttribute("donr"), out nr))
                        {
                            var.DONr = nr;
                        }
                        // Added through AddVar, so InsertVar generates a name when the handler is
                        // not linked.
                        this.AddVar(var);
                    }
                }
                return true;
            }
            catch (Exception exp)
            {
                return _msg.ExceptionExHandler(Strings.InvalideFile, exp);
            }
        }

        /// <summary>
        /// UVDXファイル(Stream)にExport
        /// </summary>
        /// <param name="stream">Export先のUVDXファイルのStream</param>
        /// <returns></returns>
        protected virtual bool exportToUVDX(Stream stream)
        {
            try
            {
                // Stamps the local time and the current user name before writing; these setters do
                // not mark the library modified.
                When = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                Who = Environment.UserName;
                var doc = new XmlDocument();
                var root = doc.AppendChild(doc.CreateElement("dovarlib")) as XmlElement;
                root.SetAttribute("modified", When);
                root.SetAttribute("user", Who);
                root.SetAttribute("userVersion", UserVersion ?? "");
                root.SetAttribute("comment", Comment ?? "");
                var doaxcomplist = root.AppendChild(doc.CreateElement("doaxcomplist"));
                foreach (DOVar var in _vars)
                {
                    var doNode = doaxcomplist.AppendChild(doc.CreateElement("do")) as XmlElement;
                    doNode.SetAttribute("dovar", var.DOVarName);
                    doNode.SetAttribute("doname", var.DOName ?? "");
                    doNode.SetAttribute("dotype", ((uint)var.DOType).ToString());
                    // A null DONr omits the attribute, and importFromUVDX then leaves the value
                    // unset.
                    if (var.DONr != null) doNode.SetAttribute("donr", var.DONr.ToString());
                }
                doc.Save(stream);
                return true;
            }
            catch (Exception exp)
            {
                return _msg.ExceptionExHandler(exp.Message, exp);
            }
        }

        #endregion

        #region Private
        /// <summary>
        /// DOVar ListからDOVar
        /// </summary>
        /// <param name="vars">List</param>
        /// <param name="link">Trueたらリストをリンク（ファイルをロード）</param>
        private bool importList(DOVarList vars, bool link)
        {
            bool cancel;
            bool all_no = false;

            foreach (DOVar dovar in vars)
            {
                // Variables already present as objects are skipped; missing names are filled in
                // before addVar applies its rules.
                if (!_vars.Contains(dovar))
                {
                    if (dovar.Name == null)
                    {
                        dovar.Name = GenerateVarName(dovar);
                    }
                    addVar(dovar, link, ref all_no, out cancel);
                    if (cancel)
                    {
                        return false;
                    }
                }

            }
            return true;
        }

        /// <summary>
        /// DOVarDOVarLib追加
        /// </summary>
        /// <param name="var"></param>
        /// <param name="link"></param>
        /// <param name="all"></param>
        /// <param name="cancel"></param>
        private void addVar(DOVar var, bool link, ref bool all, out bool cancel)
        {
            cancel = false;
            bool add = false;
            // Lookup by variable name; the result chooses between the add, rename and update
            // branches.
            DOVar orig = _vars.GetVarByVarName(var);
            if (link)
            {
                if (orig != null)
                {
                    if (!orig.PropsEquals(var))
                    {
                        // Variable名は同じだがプロパティが異なる: 新しく作成してリネーム
                        string name = var.Name;
                        int no = 1;
                        // Suffixes are built from the incoming name each time, e.g. with "Pump"
                        // and "Pump_1" present, an incoming "Pump" with different properties
                        // becomes "Pump_2".
                        while (_vars.ContainsVar(var.Name))
                        {
                            var.Name = string.Format("{0}_{1}", name, no++);
                        }
                        add = true;
                    }
                }
                else
                {
                    add = true;
                }
            }
            else
            {
                // In import mode, a same-named variable with equal properties updates the existing
                // one, one with different properties is neither added nor applied, and a new name
                // is added.
                if (orig != null)
                {
                    if (!all && orig.PropsEquals(var))
                    {
                        // Variable名もプロパティ同じ: 新規作成をパス
                        orig.Update(var);
                    }
                }
                else
                {
                    add = true;
                }
            }
            if (add)
            {
                lock (_vars.SyncRoot)
                {
                    // AddVar runs under the list lock and goes through InsertVar, which may rename
                    // the variable again when the handler is not linked.
                    AddVar(var);
                }
                var.ParentLib = this;
            }
        }

        /// <summary>
        /// ファイルの上書き可否
        /// </summary>
        /// <param name="path">file path</param>
        /// <returns></returns>
        private bool canWriteFile(string path)
        {
            // A missing file counts as writable; only an existing read-only file is refused.
            if (File.Exists(path))
            {
                if ((File.GetAttributes(path) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    _msg.WarningHandler(StringsUPT.FileProtectedFormat(path));
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region Props Explain From ILorvaraRevisionInfo
        /// <summary>
        /// Comment
        /// </summary>
        public string Comment
        {
            get { return _comment; }
            set
            {
                // Assigning an equal value does not mark the library modified; UserVersion and
                // SourcePath below follow the same rule.
                if (_comment != value)
                {
                    _comment = value;
                    SetModified();
                }
            }
        }
        public string Who
        {
            get { return _who; }
            set { _who = value; }
        }
        public string When
        {
            get { return _when; }
            set { _when = value; }
        }
        public string UserVersion
        {
            get { return _userVersion; }
            set
            {
                if (_userVersion != value)
                {
                    _userVersion = value;
                    SetModified();
                }
            }
        }
        public string SourcePath
        {
            get { return _sourcePath; }
            set
            {
                if (_sourcePath != value)
                {
                    _sourcePath = value;
                    SetModified();
                }
            }
        }
        #endregion
    }
}
