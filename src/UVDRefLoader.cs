/*
 * Loads a variable library from one referenced file into a DOVarLib named "Ref", keeps it in step
 * with the file on disk, and writes it back on Save. DoLoad loads synchronously. BeginLoad hands
 * the file to a lazily built UzEntryContentHandler, whose Load, EndLoad and Abort events import
 * the file, lock it for editing and report to the parent object. A shared FileSystemWatcher is
 * pointed at the current file and switched off during loads and saves, so the object's own reads
 * and writes do not look like outside changes. Outside changes reload the file while not in edit
 * mode. A vanished or refused file gets size 0 and DateTime.MinValue as a marker and leaves the
 * library empty.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using UpControlLib;
using UzLib;
using UzLib.Uz;

namespace UPTX
{
    [Serializable()]
    public class UVDRefLoader : DOVarObject
    {
        #region Member variables

        /// <summary>
        /// Not serialized, so after deserialization this field is null and the
        /// uzEntryContentHandler property builds and wires a new handler on first use; the watcher
        /// field below is rebuilt the same way by fsw.
        /// </summary>
        [NonSerialized()]
        private UzEntryContentHandler _uzEntryContentHandler;
        [NonSerialized()]
        private FileSystemWatcher _fsw;

        /// <summary>
        /// Directory entry whose FileEntries list is kept holding only the current file entry, see
        /// the CurrentFileEntry setter.
        /// </summary>
        private DirEntry _parentDirEntry;
        protected FileEntry _fentry = null;
        protected DOVarLib _varLib;
        private bool _editMode;

        /// <summary>
        /// False while a load is running and true once DoLoad or the EndLoad handler finishes;
        /// exposed as LoadingOk.
        /// </summary>
        protected bool _loadingComplete;
        /// <summary>
        /// Set only after a successful import of a file whose extension matches .uvdx in any letter
        /// case.
        /// </summary>
        private bool _isUVDX;
        #endregion

        #region Properties

        private UzEntryContentHandler uzEntryContentHandler
        {
            get
            {
                if (_uzEntryContentHandler == null)
                {
                    // The handler is given ValidateJobData as its check on the stream content;
                    // _msg comes from the base class.
                    _uzEntryContentHandler = new UzEntryContentHandler(_msg, new Func<Stream, bool>(ValidateJobData));
                    _uzEntryContentHandler.Load += new EventHandler(_uzContentHandler_Load);
                    _uzEntryContentHandler.EndLoad += new EventHandler(_uzContentHandler_EndLoad);
                    _uzEntryContentHandler.Abort += new EventHandler(_uzContentHandler_Abort);
                }

                return _uzEntryContentHandler;
            }
        }

        protected FileSystemWatcher fsw
        {
            get
            {
                if (_fsw == null)
                {
                    // The watcher is one shared instance, so the Path and Filter set here apply to
                    // it for every user; handlers are attached only when this object holds no
                    // reference yet, which Unload clears.
                    _fsw = Singleton<FileSystemWatcher>.Instance;
                    _fsw.Changed += new FileSystemEventHandler(_fsw_Changed);
                    _fsw.Deleted += new FileSystemEventHandler(_fsw_Changed);
                    _fsw.Renamed += new RenamedEventHandler(_fsw_Changed);
                }

                return _fsw;
            }
        }

        #endregion

        #region construction / destruction

        /// <summary>
        /// The parent is needed later, because the EndLoad handler reports every finished load
        /// through ParentObject.
        /// </summary>
        public UVDRefLoader(TopoObject parent)
        {
            this._varLib = new DOVarLib(this);
            this._varLib.Name = "Ref";

            base.ParentObject = parent;
        }

        #endregion

        #region Events:

        [System.ComponentModel.Description("Tritt auf, wenn eine Änderung im Job stattgefunden hat.")]
        public event EventHandler JobModified;
        protected void OnJobModified(EventArgs e)
        {
            if (JobModified != null)
                JobModified(this, e);
        }

        [System.ComponentModel.Description("Tritt auf, wenn ein Ladevorgang beginnt.")]
        public event EventHandler BeginJobLoad;
        protected void OnBeginJobLoad(EventArgs e)
        {
            if (BeginJobLoad != null)
                BeginJobLoad(this, e);
        }

        [System.ComponentModel.Description("Tritt auf, wenn ein Ladevorgang beendet ist.")]
        public event EventHandler EndJobLoad;
        protected void OnEndJobLoad(EventArgs e)
        {
            if (EndJobLoad != null)
                EndJobLoad(this, e);
        }

        #endregion

        #region Properties

        public FileEntry CurrentFileEntry
        {
            get
            {
                return this._fentry;
            }

            set
            {
                // Keeps the parent directory entry listing exactly this file: its list is emptied
                // and, unless value is null, gets the new entry.
                this._fentry = value;

                if (this._parentDirEntry != null)
                {
                    this._parentDirEntry.FileEntries.Clear();

                    if (this._fentry != null)
                        this._parentDirEntry.FileEntries.Add(this._fentry);
                }
            }
        }

        public DOVarLib VarLib
        {
            get { return _varLib; }
        }

        public bool EditMode
        {
            get
            {
                return _editMode;
            }
            set
            {
                _editMode = value;
            }
        }

        public bool LoadingOk
        {
            get { return this._loadingComplete; }
        }

        public bool IsUVDX
        {
            get { return this._isUVDX; }
        }

        #endregion

        #region static methods

        /// <summary>
        /// Accepts the stream only if no byte below 27 occurs other than carriage return, line feed
        /// and tab. For example, a 0x00 byte rejects it, while 0x1B (27) and every higher byte
        /// pass. An empty stream passes. Reading always starts at the beginning, whatever the
        /// current position, and leaves the position at the end.
        /// </summary>
        public static bool ValidateJobData(Stream stream)
        {
            long length = stream.Length;

            stream.Seek(0, SeekOrigin.Begin);

            while (length-- > 0)
            {
                int charCode = stream.ReadByte();
                char c = (char)charCode;

                if ((charCode < 27) && (c != '\r') && (c != '\n') && (c != '\t'))
                    return false;
            }

            return true;
        }

        #endregion

        #region methods

        /// <summary>
        /// Starts an asynchronous load whose outcome arrives in the Load, EndLoad or Abort handler.
        /// The watcher is re-targeted only when f differs from the current entry, and only if its
        /// folder exists.
        /// </summary>
        public void BeginLoad(FileEntry f, bool editMode)
        {
            if (this._fentry == null || !this._fentry.Equals(f))
            {
                this.CurrentFileEntry = f;

                if (Directory.Exists(Path.GetDirectoryName(_fentry.FullName)))
                {
                    this.fsw.Path = Path.GetDirectoryName(_fentry.FullName);
                    this.fsw.Filter = Path.GetFileName(_fentry.FullName);
                }
            }

            if (this.EditMode != editMode)
            {
                this.EditMode = editMode;
                // The UI is notified only when the edit mode actually changes.
                OnNotifyUpdateUI(new UpdateUIEventArgs(this));
            }

            // Switched off before loading starts so that reading the file raises no change event;
            // the EndLoad handler turns it back on.
            fsw.EnableRaisingEvents = false;

            uzEntryContentHandler.BeginLoad(f);
        }

        /// <summary>
        /// Loads synchronously, without the content handler's lock or validation. The watcher is
        /// re-targeted and enabled at once, and an entry with USize 0, such as the missing-file
        /// marker, leaves the library empty.
        /// </summary>
        public void DoLoad(FileEntry f, bool editMode)
        {
            this._loadingComplete = false;

            this.CurrentFileEntry = f;

            if (Directory.Exists(Path.GetDirectoryName(_fentry.FullName)))
            {
                this.fsw.Path = Path.GetDirectoryName(_fentry.FullName);
                this.fsw.Filter = Path.GetFileName(_fentry.FullName);
                fsw.EnableRaisingEvents = true;
            }
            else
            {
                fsw.EnableRaisingEvents = false;
            }

            _varLib.Clear();

            if (_fentry.USize > 0)
            {
                _isUVDX = false;
                if (_varLib.ImportFile(_fentry.FullName, true))
                {
                    // The extension test is an unanchored, case-insensitive match, so ".UVDX"
                    // counts. It runs only after ImportFile succeeds.
                    if (Regex.IsMatch(Path.GetExtension(_fentry.FullName), @"\.uvdx", RegexOptions.IgnoreCase))
                        _isUVDX = true;
                }
            }

            this._loadingComplete = true;
        }

        /// <summary>
        /// Returns true only if ExportFile succeeds, and only then is the modified flag reset. The
        /// watcher is off during the write so the object's own change does not trigger a reload.
        /// The lock is released for the write and taken again afterwards, whatever the result.
        /// </summary>
        public bool Save()
        {
            bool res = false;

            this.fsw.EnableRaisingEvents = false;

            this.uzEntryContentHandler.Unlock();

            if (this._varLib.ExportFile(this._fentry.FullName))
            {
                this._varLib.ResetModified();
                res = true;
            }

            this.uzEntryContentHandler.Lock(this._fentry);

            // Re-enabled only if the watched folder exists.
            this.fsw.EnableRaisingEvents = Directory.Exists(this.fsw.Path);

            return res;
        }

        /// <summary>
        /// Releases the lock even with no current entry; everything else runs only when a file is
        /// loaded.
        /// </summary>
        public void Unload()
        {
            this.uzEntryContentHandler.Unlock();

            if (this._fentry != null)
            {
                fsw.EnableRaisingEvents = false;
                // Detached from the shared watcher; the next load attaches again through fsw.
                _fsw.Changed -= new FileSystemEventHandler(_fsw_Changed);
                _fsw.Deleted -= new FileSystemEventHandler(_fsw_Changed);
                _fsw.Renamed -= new RenamedEventHandler(_fsw_Changed);
                _fsw = null;
                // Clearing the entry also empties the parent directory entry's list; SetModified
                // then flags the now empty state.
                this.CurrentFileEntry = null;
                this._varLib.Clear();
                this._isUVDX = false;
                SetModified();
            }
        }

        #region virtual methods

        /// <summary>
        /// Counts as modified when the library itself or anything below it is modified.
        /// </summary>
        public override bool IsSubModified()
        {
            return (this._varLib.Modified || this._varLib.IsSubModified());
        }

        public override void SetModified()
        {
            base.SetModified();
        }

        public override void ResetModified()
        {
            base.ResetModified();
            this._varLib.ResetModified();
        }

        /// <summary>
        /// Points the library back at this object and lets it set the parent links of its own
        /// children.
        /// </summary>
        public override void SetParents()
        {
            if (this._varLib != null)
            {
                this._varLib.ParentObject = this;
                this._varLib.SetParents();
            }
        }

        #endregion

        public void SetParentDirEntry(DirEntry entry)
        {
            this._parentDirEntry = entry;
        }

        #region private event handler

        #region uzContentHandler event handler

        /// <summary>
        /// Raised when the handler starts reading: the watcher stays off and LoadingOk reads false
        /// until the EndLoad handler runs.
        /// </summary>
        private void _uzContentHandler_Load(object sender, EventArgs e)
        {
            fsw.EnableRaisingEvents = false;
            this._loadingComplete = false;
            OnNotifyUpdateUI(new UpdateUIEventArgs(this));
        }

        private void _uzContentHandler_EndLoad(object sender, EventArgs e)
        {
            // Edit mode needs the handler's lock on the file; if the lock cannot be taken, the
            // file is treated as read-only.
            if (this.EditMode && !this.uzEntryContentHandler.Lock(this.CurrentFileEntry))
            {
                this.EditMode = false;
            }
            
            if(_fentry != null && File.Exists(_fentry.FullName))
            {
                _isUVDX = false;
                if (_varLib.ImportFile(_fentry.FullName, true))
                {
                    if (Regex.IsMatch(Path.GetExtension(_fentry.FullName), @"\.uvdx", RegexOptions.IgnoreCase))
                        _isUVDX = true;
                }
                else
                {
                    // A file that fails to import is not left in edit mode.
                    EditMode = false;
                }

                SetModified();
            }

            // Reported in every case, including when the file no longer exists and nothing was
            // imported.
            ParentObject.NotifySubChange(this, this);

            this._loadingComplete = true;

            // The watcher stays off from BeginLoad or the Load event until here, so the import
            // above cannot retrigger itself. A watcher on a missing folder cannot be enabled.
            fsw.EnableRaisingEvents = Directory.Exists(fsw.Path);
        }

        /// <summary>
        /// A file that cannot be read or is refused gets the missing-file marker, like a vanished
        /// file, so the form shows the "no access" panel instead of the old variables.
        /// </summary>
        private void _uzContentHandler_Abort(object sender, EventArgs e)
        {
            // These are the marker values _fsw_Changed checks, so a later delete event for this
            // file does not clear the library again.
            CurrentFileEntry.USize = 0;
            CurrentFileEntry.LWrite = DateTime.MinValue;
            this.VarLib.Clear();
            this.SetModified();
        }

        #endregion

        #region FileSystemWatcher event handler

        private void _fsw_Changed(object sender, FileSystemEventArgs e)
        {
            // Events that were already queued when the watcher was switched off are dropped here.
            if (!(sender as FileSystemWatcher).EnableRaisingEvents)
                return;

            // Outside changes are ignored in edit mode, so the library being edited is not
            // replaced.
            if (this.CurrentFileEntry != null && !this.EditMode)
            {
                if (File.Exists(CurrentFileEntry.FullName))
                {
                    FileEntry f = UzEntryFactory.Instance.CreateFileEntry(CurrentFileEntry.FullName) as FileEntry;

                    // A fresh entry is compared by size and last write time, and only a real
                    // difference starts a read-only reload through BeginLoad.
                    if (f.USize != CurrentFileEntry.USize || f.LWrite != CurrentFileEntry.LWrite)
                    {
                        this.BeginLoad(f, false);
                    }
                }
                else
                {
                    // Marks the missing file once; later events for the same deletion find the
                    // marker already set and do nothing.
                    if (CurrentFileEntry.USize != 0 || CurrentFileEntry.LWrite != DateTime.MinValue)
                    {
                        CurrentFileEntry.USize = 0;
                        CurrentFileEntry.LWrite = DateTime.MinValue;

                        this.VarLib.Clear();
                        this.SetModified();
                    }
                }
            }
        }


        #endregion

        #endregion

        #endregion
    }
}
