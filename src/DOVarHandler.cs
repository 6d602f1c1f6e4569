/*
 * Wraps a library of DOVar entries that is held either locally or linked from an external file,
 * and exposes it to path-maintenance and tree-view code. The handler owns a local DOVarLib and a
 * UVDRefLoader, created together with this handler as their parent. Whether the loader holds a
 * current file entry decides which library VarLib returns. Add, insert, remove and list import go
 * through VarLib and mark that library modified. The path-interface members read and rewrite the
 * loader's current file entry and reload it through the factory, so they need a link to be in
 * place.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using UPRes;
using UpControlLib;
using UPVerify;
using System.Windows.Forms;
using UzLib.Uz;
using UzLib;

namespace UPTX
{
    /// <summary>
    /// 使DOVar。UVDファイル
    /// </summary>
    [Serializable]
    public class DOVarHandler : DOVarObject, ILorvaraPathReferenceObject, ITreeNodeItemAdapter
    {
        /// <summary>
        /// Builds the file entries used when linking, reloading or changing the linked path.
        /// </summary>
        protected EntryFactory _factory;
        /// <summary>
        /// Local library, used whenever the loader has no current file entry; the constructor names
        /// it "Std".
        /// </summary>
        protected DOVarLib _varLib;
        protected UVDRefLoader _refLoader;
        /// <summary>
        /// Both children get this handler as parent, so ParentHandler lookups from the local
        /// library resolve back here.
        /// </summary>
        public DOVarHandler(EntryFactory factory)
        {
            _factory = factory;
            _refLoader = new UVDRefLoader(this);
            _varLib = new DOVarLib(this);
            _varLib.Name = "Std";
        }

        /// <summary>
        /// Chains to the other constructor first, so the loader exists before its parent directory
        /// entry is set.
        /// </summary>
        public DOVarHandler(EntryFactory factory, DirEntry uvdParentDirEntry) : this(factory)
        {
            _refLoader.SetParentDirEntry(uvdParentDirEntry);
        }

        /// <summary>
        /// Virtual so a derived handler can supply its own DOVar subtype.
        /// </summary>
        public virtual DOVar CreateVar()
        {
            return new DOVar();
        }

        /// <summary>
        /// Returns the linked library while IsRef holds and the local one otherwise, so AddVar,
        /// InsertVar, RemoveVar, ImportList, ExportUVD and Verify all act on whichever library is
        /// current.
        /// </summary>
        public DOVarLib VarLib
        {
            get
            {
                if (IsRef)
                {
                    return _refLoader.VarLib;
                }
                else
                {
                    return _varLib;
                }
            }
        }

        public UVDRefLoader RefLoader
        {
            get { return _refLoader; }
        }

        /// <summary>
        /// ローダが編集モード
        /// </summary>
        public bool EditMode
        {
            // All three must hold: a link exists, its load succeeded and the loader is in edit
            // mode.
            get { return IsRef && _refLoader.LoadingOk && _refLoader.EditMode; }
        }

        public static Func<DOVar,DOVar, DialogResult> RenameVar { get; set; }

        #region IDOVarObject
        /// <summary>
        /// Clears the modified flag at three levels: the handler, its local library and the loader.
        /// </summary>
        public override void ResetModified()
        {
            base.ResetModified();
            _varLib.ResetModified();
            _refLoader.ResetModified();
        }
        /// <summary>
        /// Points each child back at this handler and lets it repeat the step for its own children;
        /// a null child is skipped.
        /// </summary>
        public override void SetParents()
        {
            if (_varLib != null)
            {
                _varLib.ParentObject = this;
                _varLib.SetParents();
            }
            if (_refLoader != null)
            {
                _refLoader.ParentObject = this;
                _refLoader.SetParents();
            }
        }

        /// <summary>
        /// Setting a non-null entry makes IsRef true and switches VarLib to the loader's library.
        /// </summary>
        public FileEntry RefFileEntry
        {
            get { return _refLoader.CurrentFileEntry; }
            set { _refLoader.CurrentFileEntry = value; }
        }

        /// <summary>
        /// UVDTrueたらこのプロジェクトはライブラリUVDである
        /// </summary>
        public bool IsRef
        {
            get
            {
                // Linking depends only on the loader having a current file entry, not on whether
                // its load succeeded.
                return _refLoader != null && _refLoader.CurrentFileEntry != null;
            }
        }
        #endregion
        #region Import/Export
        /// <summary>
        /// </summary>
        /// <param name="path">importファイル名</param>
        public bool ImportUVD(string path)
        {
            // Clear first unloads any link and empties the local library, so the file's variables
            // are not merged with earlier local ones.
            Clear();
            bool ok = _varLib.ImportFile(path, false);
            // The modified flag is set only on success; a failed import still leaves the library
            // cleared.
            if(ok)
            { 
                _varLib.SetModified();
            }
            return ok;
        }

        /// <summary>
        /// UVD引数fileとしてlink（読み込み）
        /// </summary>
        /// <param name="path">linkされるファイル名</param>
        public void LinkUVD(string path, bool editMode)
        {
            // Local variables are dropped before loading, and editMode is passed to the loader
            // unchanged.
            _varLib.Clear();
            _refLoader.BeginLoad(_factory.CreateFileEntry(path) as FileEntry, editMode);
        }

        /// <summary>
        /// DOVar、
        /// </summary>
        /// <param name="vars">List</param>
        public bool ImportList(DOVarList vars)
        {
            // Goes through VarLib, so while linked the list is merged into the linked library
            // rather than the local one.
            return VarLib.ImportList(vars);
        }
        #endregion

        #region Export
        /// <summary>
        /// UVDFileExport
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        public bool ExportUVD(string fileName)
        {
            // Writes whichever library VarLib selects; ExportFile picks the format from the file
            // extension.
            return VarLib.ExportFile(fileName);
        }

        /// <summary>
        /// DOVarList末尾に追加
        /// </summary>
        /// <param name="var">引数</param>
        public void AddVar(DOVar var)
        {
            // Appending is an insert at the current count of the selected library.
            InsertVar(VarLib.Vars.Count, var);
        }

        /// <summary>
        /// </summary>
        /// <param name="idx">位置</param>
        /// <param name="var">引数</param>
        public void InsertVar(int idx, DOVar var)
        {
            VarLib.InsertVar(idx, var);
            // Marks the library that received the variable, which is the linked one while IsRef
            // holds.
            VarLib.SetModified();
        }
        /// <summary>
        /// 引数リスト消す
        /// </summary>
        /// <param name="var">引数</param>
        public void RemoveVar(DOVar var)
        {
            VarLib.RemoveVar(var);
            VarLib.SetModified();
        }
        #endregion

        public void Clear()
        {
            _refLoader.Unload();
            // The flag is set only when something was removed, so clearing an already empty
            // library leaves it unchanged.
            if (_varLib.Vars.Count > 0)
            { 
                _varLib.Clear();
                _varLib.SetModified();
            }
        }

        public bool ReloadRef(bool force)
        {
            bool modified = false;
            // A reload happens only for a link whose loader is not in edit mode.
            if(IsRef && !_refLoader.EditMode)
            {
                // A fresh entry for the same path supplies the current size and write time to
                // compare with those on the held entry.
                FileEntry file = _factory.CreateFileEntry(RefFileEntry.FullName) as FileEntry;
                // Example: if the file on disk grew from 1200 to 1350 bytes, the sizes differ and
                // it is reloaded; with force true it is reloaded even when both values match.
                if ((file.USize != RefFileEntry.USize || file.LWrite != RefFileEntry.LWrite) | force)
                {
                    _refLoader.DoLoad(file, false);
                    
                }
            }
            return modified;
        }

        #region Verify
        public virtual List<VerifyResult> Verify(bool excludeMissingRef)
        {
            List<VerifyResult> result_list = new List<VerifyResult>();
            // A missing linked file yields at most this one error, and no variable is verified in
            // that case; excludeMissingRef suppresses even that error.
            if (IsRef && !File.Exists(RefFileEntry.FullName))
            {
                if (!excludeMissingRef)
                {
                    result_list.Add(new VerifyResult(VERIFY_LEVEL.ERROR, VERIFY_CODE.E500030, StringsUPT.VerifyLinkDOVarFileNotExistsMsg, StringsUPT.VerifyLinkDOVarFileNotExistsInfoFormat(RefFileEntry.FullName)));
                }
            }
            else
            {
                // The list stays locked for the whole pass, so RemoveVar, which takes the same
                // lock, waits until verification ends.
                lock (VarLib.Vars.SyncRoot)
                {
                    foreach (DOVar var in VarLib.Vars)
                    {
                        result_list.AddRange(var.Verify());
                    }
                }
            }
            return result_list;
        }
        #endregion

        #region AxisFreeObject
        public override bool IsSubModified()
        {
            // Only the local library's flags are checked, together with the loader's own Modified
            // flag.
            return _varLib.Modified || _varLib.IsSubModified() || _refLoader.Modified;
        }
        #endregion

        public override void NotifySubChange(TopoObject sender, TopoObject obj)
        {
            // The UI is notified before the change travels upward, and the handler passes itself
            // as sender in place of the original one.
            OnNotifyUpdateUI(new UpdateUIEventArgs(obj));
            base.NotifySubChange(this, obj);
        }

        #region Implements For ILorvaraPathReferenceObject
        bool ILorvaraPathReferenceObject.ReadOnly
        {
            get { return false; } // Always write permit.
        }
        string ILorvaraPathReferenceObject.FullName
        {
            // Reads the loader's current entry directly, so with no link in place this throws.
            get { return this._refLoader.CurrentFileEntry.FullName; }
        }
        string ILorvaraPathReferenceObject.RelPath
        {
            get
            {
                // Returns null unless the held file entry's IsRef is true.
                if (!this.RefFileEntry.IsRef)
                {
                    return null;
                }
                return this._refLoader.CurrentFileEntry.RelPath;
            }
            set
            {
                // The new relative path is stored with the unchanged full path, then the file is
                // reloaded from a fresh entry for that full path.
                this._refLoader.CurrentFileEntry.SetPath(this._refLoader.CurrentFileEntry.FullName, value);
                this._refLoader.DoLoad(this._factory.CreateFileEntry(this._refLoader.CurrentFileEntry.FullName) as FileEntry, false);
            }
        }

        string ILorvaraPathReferenceObject.RelPathFixed
        {
            // File name only, e.g. "lib.uvd" for a full path ending in "\data\lib.uvd".
            get { return Path.GetFileName(this._refLoader.CurrentFileEntry.FullName); }
        }
        string ILorvaraPathReferenceObject.AbsPathParent
        {
            get { return null; }
        }
        string ILorvaraPathReferenceObject.AbsPathParentBefore
        {
            get { return null; }
        }
        bool ILorvaraPathReferenceObject.ReplacePath(string search, string replace)
        {
            // search is escaped, so it matches literally and case-insensitively, while "$"
            // sequences in replace act as substitutions. Example: search "C:\Old" with replace
            // "D:\New" turns "c:\old\a.uvd" into "D:\New\a.uvd". The file is then reloaded and
            // true is returned.
            this._refLoader.CurrentFileEntry.SetPath(Regex.Replace(this._refLoader.CurrentFileEntry.FullName, Regex.Escape(search), replace, RegexOptions.IgnoreCase));
            this._refLoader.DoLoad(this._factory.CreateFileEntry(this._refLoader.CurrentFileEntry.FullName) as FileEntry, false);
            return true;
        }

        List<ILorvaraPathReferenceObject> ILorvaraPathReferenceObject.LorvaraPathReferenceObjects
        {
            // Reports no children; AddChild and Process below do nothing, and Process returns true
            // without calling action, so the handler acts as a single file reference.
            get { return null; }
        }
        void ILorvaraPathReferenceObject.AddChild(ILorvaraPathReferenceObject o)
        {
            // nop
        }

        bool ILorvaraPathReferenceObject.IsFile
        {
            get { return true; }
        }
        bool ILorvaraPathReferenceObject.IsDir
        {
            get { return false; }
        }
        bool ILorvaraPathReferenceObject.Process(Action<ILorvaraPathReferenceObject> action,bool recursive)
        {
            return true;
        }
        #endregion

        #region Implements for ITreeNodeItemAdapter
        /// <summary>
        /// The tree node shows the linked file's full path as text and tooltip and uses the
        /// "VARREF" image key whether selected or not. It has no child nodes or list items, and the
        /// setters here ignore their values.
        /// </summary>
        VIEW_ITEM_SHAPE_MASKS ITreeNodeItemAdapter.SHAPE {
            get { return VIEW_ITEM_SHAPE_MASKS.None; }
            set { }
        }
        string ITreeNodeItemAdapter.NodeText
        {
            get { return this.RefFileEntry.FullName; }
        }
        string ITreeNodeItemAdapter.NodeToolTip
        {
            get { return this.RefFileEntry.FullName; }
        }
        string ITreeNodeItemAdapter.GetImageKey()
        {
            return "VARREF";
        }
        string ITreeNodeItemAdapter.GetSelectedImageKey()
        {
            return ((ITreeNodeItemAdapter)this).GetImageKey();
        }
        Color ITreeNodeItemAdapter.ForeColor
        {
            get { return UPColors.Ref; }
        }
        Color ITreeNodeItemAdapter.BackColor
        {
            get { return Color.Transparent; }
        }
        bool ITreeNodeItemAdapter.NodeVisible
        {
            get
            {
                return true;
            }
            set
            {
            }
        }
        FontStyle ITreeNodeItemAdapter.FontStyle
        {
            get { return FontStyle.Regular; }
        }
        List<ITreeNodeItemAdapter> ITreeNodeItemAdapter.ITreeNodeItemAdapters
        {
            get { return null; }
        }
        List<IListViewItemAdapter> ITreeNodeItemAdapter.IListViewItemAdapters
        {
            get { return null; }
        }
        #endregion
    }
}
