/*
 * A grid editor for a list of DOVar entries, held by a DOVarHandler and shown one row per variable
 * in dgVars. It runs either as its own application (no owner and no editor service) or hosted, as
 * an owned window or as a dialog opened through an IWindowsFormsEditorService. Grid edits go
 * through dgVars_CellValueChanged into the DOVar objects, while updateUI and updateVarView rebuild
 * the rows from the handler's list. Handler change notifications are queued in _doChanges and
 * drained on idle, where menu and toolbar enabled states are also recalculated. In standalone mode
 * the open file is kept locked through _fsOpen, and it is released and taken again around every
 * open, save and close.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Threading;
using System.Globalization;
using UzLib;
using Microsoft.Win32;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Linq;
using UPRes;
using UPVerify;
using UpControlLib;
using UpControlLib.Helper_Classes;

namespace UPTX
{
    public partial class FormDOVar : Form, IContextEdit
    {
        /// <summary>
        /// Editor service set only by the second constructor; when it is set the form was shown as
        /// a dialog through it, and OnClosed closes that drop-down.
        /// </summary>
        IWindowsFormsEditorService _wfes = null;
        private IImageProvider _imageProvider;
        private ISciIdleProvider _idleProvider;
        protected Msg _msg;
        /// <summary>
        /// Objects reported by the handler's NotifyUpdateUI event, filled possibly from another
        /// thread and drained by IdleProvider_Idle; both sides lock on the list's SyncRoot.
        /// </summary>
        private List<DOVarObject> _doChanges;
        /// <summary>
        /// Set while the grid rows are redrawn after a rejected edit, so dgVars_CellValueChanged
        /// ignores the value changes that the redraw itself causes.
        /// </summary>
        protected bool dgPropUpdating = false;
        /// <summary>
        /// Re-entrancy guard for SelectDO, also raised by updateVarView while rows are regenerated.
        /// </summary>
        protected bool _suppressSelect = false;
        /// <summary>
        /// Variable handed to the hosted constructor; it is selected by name on the next activation
        /// and then cleared.
        /// </summary>
        private DOVar _selectDOVar = null;
        /// <summary>
        /// Marks unsaved edits made while a referenced list is in edit mode; saveRef asks about
        /// saving only when this is true.
        /// </summary>
        protected bool _refEditModified = false;
        /// <summary>
        /// Stream that holds the currently opened file in standalone mode, opened by Lock and
        /// closed by Unlock.
        /// </summary>
        private FileStream _fsOpen;
        protected DOVarHandler _varHandler = null;

        /// <summary>
        /// Recomputed by updateUI: true for a linked list that is not in edit mode, and also
        /// settable through ReadOnly.
        /// </summary>
        protected bool _readonly = false;
        /// <summary>
        /// Per-window temp folder, made from the system temp path, a fixed prefix and the window
        /// handle as eight hex digits (handle 6699 gives "...00001A2B"). Handle is read on the UI
        /// thread, so the getter marshals with Invoke when called from another thread.
        /// </summary>
        private string _tempPath
        {
            get
            {
                string tmpPath = null;
                MethodInvoker mi = delegate
                {
                    tmpPath = Path.GetTempPath() + "CmcDoVarEditor" + this.Handle.ToInt32().ToString("X8");
                };
                if (InvokeRequired) Invoke(mi); else mi();
                return tmpPath;
            }
        }


        /// <summary>
        /// True when the form has neither an owner nor an editor service, meaning it runs as its
        /// own application and owns menus, file locking and the global providers.
        /// </summary>
        protected bool _singleApp
        {
            get { return Owner == null && _wfes == null; }
        }

        public DOVarHandler VarHandler
        {
            get { return _varHandler; }
            set { _varHandler = value; }
        }

        [Browsable(false)]
        public bool ReadOnly
        {
            get { return _readonly; }
            set { _readonly = value; }
        }

        /// <summary>
        /// Calls updateUI on the UI thread, but only while the form is visible and not being
        /// disposed; otherwise the call does nothing.
        /// </summary>
        public void UpdateUI()
        {
            MethodInvoker mi = new MethodInvoker(updateUI);
            if (this.Visible && !this.Disposing && !this.IsDisposed)
            {
                if (this.InvokeRequired) this.Invoke(mi);
                else mi();
            }
        }

        /// <summary>
        /// Clears the whole selection, then selects the first row whose DOVar equals the given one
        /// or, with selectByName, has the same Name, and makes its cVar cell current if that column
        /// is shown. Does nothing while hidden or while _suppressSelect is set.
        /// </summary>
        public void SelectDO(DOVar var, bool selectByName = false)
        {
            if (this.Visible && !_suppressSelect)
            {
                // Raised during the loop so selection changes triggered here cannot call back into
                // SelectDO; it is reset on both the found and the not-found path.
                _suppressSelect = true;
                foreach (DataGridViewRow row in dgVars.Rows)
                {
                    row.Selected = false;
                }
                dgVars.CurrentCell = null;
                foreach (DataGridViewRow row in dgVars.Rows)
                {
                    DOVar rvar = row.Tag as DOVar;
                    if (rvar != null && (rvar.Equals(var)
                        || (selectByName && rvar.Name.Equals(var.Name))))
                    {
                        row.Selected = true;
                        if (cVar.Visible) dgVars.CurrentCell = row.Cells[cVar.Index];
                        _suppressSelect = false;
                        return;
                    }
                }
            }
            _suppressSelect = false;
        }

        /// <summary>
        /// Opens a file named on the command line in standalone start-up. A relative path is
        /// resolved against the current directory; a missing file is reported instead of opened.
        /// </summary>
        public void EvaluationCommandLine()
        {
            string[] args = Environment.GetCommandLineArgs();
            CommandLineArgs clargs = new CommandLineArgs(args);
            // Values[1] is used as the file path, so at least two values are needed before
            // anything happens.
            if (clargs.Values.Length > 1)
            {
                string filepath = clargs.Values[1];
                if (!Path.IsPathRooted(filepath)) filepath = Path.GetFullPath(filepath);
                if (File.Exists(filepath))
                {
                    openOrImport(filepath);
                    updateUI();
                    // The freshly loaded list starts as unmodified so the title shows no asterisk.
                    _varHandler.ResetModified();
                }
                else
                {
                    _msg.ErrorHandler(StringsUPT.FileNotExistsFormat(filepath));
                }
            }
        }

        /// <summary>
        /// Wires the shared services before the base load runs. Standalone mode creates the
        /// message, image and idle providers and publishes them through UpStuff; hosted mode reads
        /// the ones the host already published. Both then subscribe to idle events.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (!this.DesignMode)
            {
                if (_singleApp)
                {
                    _msg = new Msg(this);
                    _imageProvider = new UPxImageProvider(this.components);
                    _idleProvider = new SciIdleProvider(this.components);
                    UpStuff.GetGlobalMessageHandler = delegate { return _msg; };
                    UpStuff.GetGlobalImageProvider = delegate { return _imageProvider; };
                    UpStuff.GetGlobalIdleProvider = delegate { return _idleProvider; };
                    UpStuff.GetGlobalTempDirectory = delegate { return _tempPath; };
                    UpStuff.GetGlobalMainUI = delegate { return this; };
                }
                // Read back from UpStuff in both modes, so the standalone branch above must run
                // first or these getters come from the host.
                _msg = UpStuff.GetGlobalMessageHandler();
                _imageProvider = UpStuff.GetGlobalImageProvider();
                _idleProvider = UpStuff.GetGlobalIdleProvider();
                _idleProvider.Idle += IdleProvider_Idle;
            }

            base.OnLoad(e);

            cbHideUnused.Visible = false;
            // Toolbar tooltips reuse the context menu texts with the mnemonic ampersand and
            // trailing ellipsis removed, e.g. "&Import..." becomes "Import".
            tbImp.ToolTipText = contextImport.Text.Replace("&", "").Replace("...", "");
            tbAdd.ToolTipText = contextAdd.Text.Replace("&", "").Replace("...", "");

            updateUI();
            // Puts the cursor on the first row's variable column so typing starts an edit at once.
            dgVars.CurrentCell = dgVars[cVar.Index, 0];
            dgVars.Focus();
        }

        /// <summary>
        /// Unsubscribes from idle events, and for the editor-service case also from handler
        /// notifications before closing the drop-down.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            if (_idleProvider != null) _idleProvider.Idle -= IdleProvider_Idle;
            if (_wfes != null)
            {
                if (_varHandler != null) _varHandler.NotifyUpdateUI -= new NotifyUIEventHandler(_varHandler_NotifyUpdateUI);
                _wfes.CloseDropDown();
            }
        }

        /// <summary>
        /// Decides whether closing may go ahead. Standalone asks to save the file and stores
        /// settings. Hosted with a reference in edit mode asks via saveRef, and otherwise warns
        /// about verification errors. Any refusal cancels. An owned window without an editor
        /// service is only hidden, so it can be shown again; other cases delete the temp folder.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (_varHandler != null)
            {
                if (_singleApp)
                {
                    if (!closeUVDX()) { e.Cancel = true; return; }
                    UPSettingsManager.Save();
                }
                else
                {
                    // A referenced list in edit mode gets the save/discard prompt and is reloaded
                    // read-only afterwards (saveRef with close and reload).
                    if (_varHandler.RefLoader.EditMode)
                    {
                        if (!saveRef(true, true)) { e.Cancel = true; return; }
                    }
                    else
                    {
                        // Verify(true) returning any result means the list has errors; the user
                        // may still close with OK.
                        if (_varHandler.Verify(true).Count > 0 && _msg.OkCancelHandler(StringsUPT.DOVarErrors) == DialogResult.Cancel)
                        {
                            e.Cancel = true; return;
                        }
                    }

                }
            }
            DialogResult = DialogResult.OK;
            if (_wfes == null && Owner != null)
            {
                // Hidden rather than closed so the owner can reuse the same instance; cancelling
                // keeps the form alive.
                Hide();
                e.Cancel = true;
            }
            else
            {
                // Temp folder is removed recursively; a failure is only reported and does not stop
                // the close.
                if (Directory.Exists(_tempPath))
                {
                    try { Directory.Delete(_tempPath, true); }
                    catch (Exception ex) { _msg.ExceptionHandler(ex.Message); }
                }
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// Applies the pending selection from the hosted constructor once the grid is filled and
        /// the form is active, matching by name because the grid may hold a different instance of
        /// the variable.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            if (_selectDOVar != null)
            {
                SelectDO(_selectDOVar, true);
                _selectDOVar = null;
            }
            base.OnActivated(e);
        }

        /// <summary>
        /// Each time the form becomes visible the caption is reset and the grid rebuilt, since a
        /// hidden owned form may have missed changes.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (this.Visible)
            {
                this.Text = StringsUPT.DOList;
                updateUI();
            }
        }

        /// <summary>
        /// Idle tick that keeps the UI in sync. It reruns the menu and context-menu opening
        /// handlers to refresh enabled states without a menu being open. It drains queued handler
        /// changes with one updateUI, and in standalone mode updates the caption.
        /// </summary>
        protected virtual void IdleProvider_Idle(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                menuFile_DropDownOpening(null, null);
                context_Opened(null, null);
                toolStrip.Enabled = _varHandler != null;
                pbChangeRef.Enabled = contextChangeRef.Enabled;
                contextExtJob_DropDownOpened(null, EventArgs.Empty);
                // Same lock object as _varHandler_NotifyUpdateUI, so the queue is not cleared
                // while another thread adds to it.
                lock (((System.Collections.ICollection)_doChanges).SyncRoot)
                {
                    if (_doChanges.Count > 0)
                    {
                        // One rebuild covers any number of queued changes; the individual objects
                        // are not looked at.
                        updateUI();
                        _doChanges.Clear();
                    }

                }
                if (_singleApp)
                {
                    MethodInvoker act = delegate
                    {
                        this.Text = (VarHandler != null && VarHandler.VarLib.SourcePath != null ?
                            Path.GetFileName(VarHandler.VarLib.SourcePath)
                            + (_varHandler.Modified || _varHandler.IsSubModified() ? "*": "")
                            + " - " : string.Empty) + Application.ProductName;
                    };
                    if (!this.Disposing && !this.IsDisposed)
                    {
                        if (this.InvokeRequired) this.Invoke(act);
                        else act();
                    }
                }
            }
        }

        /// <summary>
        /// Sets the UI language, builds the designer controls, binds the Edit menu to the
        /// IContextEdit members and prepares the grid columns' value types and type list.
        /// </summary>
        public FormDOVar()
        {
            // Owner is null and _wfes is still unassigned here (the second constructor sets it
            // only after chaining to this one), so this branch runs for every instance.
            if (_singleApp)
            {
                string language = UpRegistry.GetUserKey("Language");
                // Empty or missing registry value falls back to German.
                if (string.IsNullOrEmpty(language)) language = "de-DE";
                if (language != null)
                {
                    // Culture is set before InitializeComponent so the resource manager loads the
                    // control texts for that language.
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(language);
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(language); 
                }
            }
            InitializeComponent();
            IContextEdit edit = this;
            // Edit menu items go through the IContextEdit members, so each action runs only when
            // its Can* check passes.
            menuEditCut.Click += delegate { if (edit.CanCut) edit.Cut(); };
            menuEditCopy.Click += delegate { if (edit.CanCopy) edit.Copy(); };
            menuEditPaste.Click += delegate { if (edit.CanPaste) edit.Paste(); };
            menuEditDel.Click += delegate { if (edit.CanDelete) edit.Delete(); };

            _doChanges = new List<DOVarObject>();

            cVar.ValueType = typeof(String);
            cDesc.ValueType = typeof(String);
            cType.ValueType = typeof(DOTYPE);
            // Nullable so an empty number cell can mean "no number" instead of failing to parse.
            cNr.ValueType = typeof(ushort?);
            cName.ValueType = typeof(String);

            // Type combo offers every DOTYPE value in enum order.
            foreach (object dor in Enum.GetValues(typeof(DOTYPE)))
            {
                cType.Items.Add(dor);
            }

            // "Ref list" context entry opens the external-job menu as its submenu.
            contextRefList.DropDown = contextExtJob;
            cDO.CellTemplate = new UpDataGridViewBlankImageCell(false);
            cDO.DefaultCellStyle.NullValue = null;
            cDO.Visible = false;
            cUsed.Visible = false;
        }

        /// <summary>
        /// Hosted constructor. Keeps the service and handler, subscribes to handler notifications,
        /// remembers a variable to select on activation, and when a service is given shows itself
        /// as a dialog through it, so the call returns only after the dialog closes.
        /// </summary>
        public FormDOVar(IWindowsFormsEditorService wfes, DOVarHandler varHandler, DOVar selectedDOVar)
            : this()
        {
            _wfes = wfes;
            _varHandler = varHandler;
            if (_varHandler != null) _varHandler.NotifyUpdateUI += new NotifyUIEventHandler(_varHandler_NotifyUpdateUI);
            if (selectedDOVar != null) _selectDOVar = selectedDOVar;
            if (_wfes != null) _wfes.ShowDialog(this);
        }

        /// <summary>
        /// Runs on whatever thread the handler raises the event; only DOVarObject changes are
        /// queued, and the UI work is left to the idle handler.
        /// </summary>
        protected void _varHandler_NotifyUpdateUI(object sender, UpdateUIEventArgs e)
        {
            lock (((System.Collections.ICollection)_doChanges).SyncRoot)
            {
                if (e.ChangedObj is DOVarObject) _doChanges.Add(e.ChangedObj as DOVarObject);
            }
        }

        #region File
        /// <summary>
        /// Commits any open cell edit, asks to save the current file, then opens a new one; a
        /// loaded file starts unmodified.
        /// </summary>
        protected virtual void menuFileOpen_Click(object sender, EventArgs e)
        {
            dgVars.EndEdit();
            if (closeUVDX())
            {
                if (openOrImport())
                {
                    updateUI();
                    _varHandler.ResetModified();
                }
            }
        }

        private void menuFileSave_Click(object sender, EventArgs e)
        {
            // Saves to the current source path; if that is null or empty, saveOrExport shows the
            // save dialog instead.
            if (saveOrExport(VarHandler.VarLib.SourcePath))
            {
                _varHandler.ResetModified();
            }
        }

        private void menuFileProp_Click(object sender, EventArgs e)
        {
            using (FormRevisionInfo fri = new FormRevisionInfo(_varHandler.VarLib, true))
            {
                fri.ShowDialog(this);
            }
        }

        private void menuFileExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion
        #region DOVar

        /// <summary>
        /// After a confirmed save-or-discard of the current list the handler is emptied and marked
        /// unmodified.
        /// </summary>
        protected virtual void menuFileNew_Click(object sender, EventArgs e)
        {
            dgVars.EndEdit();
            if (closeUVDX())
            {
                _varHandler.Clear();
                _varHandler.ResetModified();
                updateUI();
            }
        }

        private void menuFile_DropDownOpening(object sender, EventArgs e)
        {
            // Save in menu and toolbar is enabled only when the handler or one of its sub-objects
            // is modified.
            menuFileSave.Enabled = tbSave.Enabled = _varHandler != null && (_varHandler.Modified || _varHandler.IsSubModified());
        }


        /// <summary>
        /// Opens a file from the recent-files list; the path travels in the menu item's Tag.
        /// </summary>
        protected virtual void menuFileMruOpen_Click(object sender, EventArgs e)
        {
            string filename = ((ToolStripMenuItem)sender).Tag as string;

            if (!File.Exists(filename))
            {
                // A missing file is offered for removal from the recent list and is never opened.
                if (_msg.QuestionHandler(StringsUPT.MruOpenFileNotExistsFormat(filename)) == DialogResult.Yes)
                    UMru.MruRemove(UPTX.Properties.Settings.Default, UPTX.Properties.Settings.Default.MruOpen, filename);
                return;
            }
            if (closeUVDX())
            {
                if (openOrImport(filename))
                {
                    updateUI();
                    _varHandler.ResetModified();
                }
            }
        }

        #endregion
        private void menuFileSaveAs_Click(object sender, EventArgs e)
        {
            if (saveOrExport())
            {
                _varHandler.ResetModified();
            }
        }

        #region Mru
        /// <summary>
        /// Recent-files submenu is rebuilt from settings each time the File menu opens, with every
        /// entry wired to menuFileMruOpen_Click.
        /// </summary>
        private void menuFile_DropDownOpened(object sender, EventArgs e)
        {
            UMru.MruGet(menuFileMru.DropDownItems, UPTX.Properties.Settings.Default,
                UPTX.Properties.Settings.Default.MruOpen, new EventHandler(menuFileMruOpen_Click), true, true);
        }
        #endregion

        /// <summary>
        /// Builds a help path of the form &lt;start folder&gt;\Doc\&lt;tag&gt;\&lt;UI
        /// culture&gt;\index.html, e.g. ...\Doc\Topo\de-DE\index.html for the designer's Tag, and
        /// hands it with a fixed start topic to the help window.
        /// </summary>
        private void menuHelpContent_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
            string category = !string.IsNullOrEmpty(tsmi.Tag as string) ? tsmi.Tag as string : string.Empty;
            string chm = string.Format("{0}\\Doc\\{1}\\{2}\\index.html", Application.StartupPath, category, CultureInfo.CurrentUICulture.Name);
            string chmdefault = "#21846106891/105207932555_dovareditor.htm";
            HelpWindow.ShowHelp(chm, chmdefault, this);
        }

        private void menuHelpInfo_Click(object sender, EventArgs e)
        {
            string msg = "";
            Version ver = new Version("4.8.1.1");
            using (RegistryKey regSoft = Registry.LocalMachine.OpenSubKey(string.Format("{0}{1}\\{2}_{3}{4}",
                UpRegistry.KeyPath,
                "AUTSW",
                "Create MyConfig".Replace(" ", "").ToUpper(),
                ver.Major,
                ver.Minor)))
            {
                msg = ProductName + "\nVersion: ";
                msg += string.Format("{0} ({1}) x{2}",
                    ver,
                    "002",
                    Environment.Is64BitProcess ? "64" : "32");

                // Registry key may not exist; then no suffix is added. The "update" value is
                // appended only when it equals exactly "UPDATE".
                if (regSoft != null)
                {
                    string version = regSoft.GetValue("update") as string;
                    if (version == "UPDATE")
                    {
                        msg += " " + version;
                    }
                }
            }
            msg += "\n© SIEMENS AG, 2019. All Rights Reserved.";
            MessageBox.Show(this, msg, "Info");
        }

        /// <summary>
        /// After confirmation, copies each row variable's Name into its DOName; rows without a Tag
        /// are skipped.
        /// </summary>
        private void tbName_Click(object sender, EventArgs e)
        {
            if (_msg.OkCancelHandler(StringsUPT.DOVarToName) == DialogResult.OK)
            {
                foreach (DataGridViewRow row in dgVars.Rows)
                {
                    if (row.Tag != null) (row.Tag as DOVar).DOName = (row.Tag as DOVar).Name;
                }
            }
        }

        /// <summary>
        /// Toolbar delete passes delRow true, so selected cells in any column remove their whole
        /// rows.
        /// </summary>
        private void tbDel_Click(object sender, EventArgs e)
        {
            delete(true, false);
        }

        protected virtual void tbAx_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Recomputes enabled states for the context menu and the matching toolbar buttons from the
        /// current selection, edit state and link state. It is also called from idle with null
        /// arguments.
        /// </summary>
        protected virtual void context_Opened(object sender, EventArgs e)
        {
            if (dgVars.SelectedRows != null)
            {
                bool rowsSelected = dgVars.SelectedRows.Count > 0;
                // Starts true and is ANDed per selected cell, so it stays true only when every
                // selected cell is in the new-row placeholder or nothing is selected.
                bool isNewRow = true;
                bool isRef = _varHandler != null ? _varHandler.IsRef : false;
                bool isCurCellInEditMode = dgVars.CurrentCell != null ? dgVars.CurrentCell.IsInEditMode : false;
                bool containsReadonlyCell = false;
                List<DOVar> copyVars = new List<DOVar>();
                foreach (DataGridViewCell cell in dgVars.SelectedCells)
                {
                    DOVar var = cell.OwningRow.Tag as DOVar;
                    if (var != null && !copyVars.Contains(var))
                    {
                        copyVars.Add(var);
                    }
                    isNewRow &= cell.OwningRow.IsNewRow;
                    // Read-only cells of the cDO icon column are ignored, so a selection that
                    // includes it can still be deleted or pasted into.
                    if (cell.ReadOnly && !cell.OwningColumn.Equals(cDO))
                    {
                        containsReadonlyCell = true;
                    }
                }
                contextDel.Enabled = tbDel.Enabled = !_readonly && !isNewRow && (!containsReadonlyCell || rowsSelected) && dgVars.SelectedCells.Count > 0 && !isCurCellInEditMode;
                contextCut.Enabled = contextDel.Enabled;

                contextCopy.Enabled = copyVars.Count > 0;
                contextPaste.Enabled = !_readonly && (!containsReadonlyCell || rowsSelected) && canPaste() && dgVars.SelectedCells.Count > 0;

                contextAdd.Enabled = tbAdd.Enabled = !_readonly && !isCurCellInEditMode;
                contextImport.Enabled = tbImp.Enabled = (!isRef || !_varHandler.EditMode) && !isCurCellInEditMode;
                contextExport.Enabled = tbExp.Enabled = !isRef && !isCurCellInEditMode && _varHandler != null && _varHandler.VarLib.Vars.Count > 0;
                // Only the exact FormDOVar type sets the link state here; derived forms are left
                // to set it themselves.
                if (GetType() == typeof(FormDOVar))
                {
                    contextLink.Enabled = tbLink.Enabled = !isCurCellInEditMode && (!isRef || !_varHandler.EditMode);
                }
                contextRemLink.Enabled = tbRemLink.Enabled = isRef && !isCurCellInEditMode && (!isRef || !_varHandler.EditMode);
                contextChangeRef.Enabled = contextEditRef.Enabled = _varHandler != null && _varHandler.IsRef && !_varHandler.EditMode;
                contextRefresh.Enabled = isRef;

                // SelectedRows[Count-1] is taken as the top selected row: Up needs it below the
                // first row. SelectedRows[0] is taken as the bottom one: Down needs it above the
                // last data row, since Rows.Count-1 is the new row.
                contextUp.Enabled = tbUp.Enabled = !_readonly & rowsSelected && !isNewRow && dgVars.SelectedRows[dgVars.SelectedRows.Count - 1].Index > 0;
                contextDown.Enabled = tbDown.Enabled = !_readonly & rowsSelected && !isNewRow && dgVars.SelectedRows[0].Index < dgVars.Rows.Count - 2;

                contextEdit.Enabled = !_readonly && !containsReadonlyCell && dgVars.SelectedCells.Count == 1;

                // More than one row means at least one data row besides the new row.
                contextSelAll.Enabled = dgVars.Rows.Count > 1;
                contextInvertSel.Enabled = rowsSelected;

                contextRefList.Enabled = isRef;
                contextDeleteDats.Enabled = false;
            }
        }
        /// <summary>
        /// Copy runs first so the clipboard holds the rows before delete(false, true) asks for
        /// confirmation with the cut wording.
        /// </summary>
        private void contextCut_Click(object sender, EventArgs e)
        {
            contextCopy_Click(sender, null);
            delete(false, true);
        }

        /// <summary>
        /// Places two formats on the clipboard: the grid's own tab-separated text of the selected
        /// cells, and a list of binary-serialized DOVar objects for each selected, non-new, tagged
        /// row. Paste prefers the latter.
        /// </summary>
        protected virtual void contextCopy_Click(object sender, EventArgs e)
        {
            List<Stream> copyStreams = new List<Stream>();
            // Selected rows are walked from the last entry back to the first.
            for (int i = dgVars.SelectedRows.Count - 1; i >= 0; i--)
            {
                if (!dgVars.SelectedRows[i].IsNewRow && dgVars.SelectedRows[i].Tag is DOVar)
                {
                    DataGridViewRow gridRow = dgVars.SelectedRows[i];
                    copyStreams.Add(UpSerial.ToBinaryStream(gridRow.Tag));
                }
            }
            DataObject dataObj = dgVars.GetClipboardContent();

            if (copyStreams.Count > 0)
            {
                dataObj.SetData(DOVar.Format.Name, copyStreams);
            }
            // Clipboard data is set with copy false, so the stream list stays usable only within
            // the running process.
            if (dataObj != null) Clipboard.SetDataObject(dataObj, false);
        }
        
        /// <summary>
        /// Pastes either serialized DOVar objects, which are added as new variables, or plain text,
        /// which is written cell by cell into the grid starting at the top-left selected cell. The
        /// text block is repeated to fill the selected area.
        /// </summary>
        protected virtual void contextPaste_Click(object sender, EventArgs e)
        {
            IDataObject dataObj = Clipboard.GetDataObject();
            if (dataObj.GetDataPresent(DOVar.Format.Name))
            {
                DOVarList pastedVars = new DOVarList();
                List<Stream> pastedStreams = dataObj.GetData(DOVar.Format.Name) as List<Stream>;
                foreach (Stream s in pastedStreams)
                {
                    // Each pasted variable goes through the processPastedVar hook before it is
                    // added; in reference edit mode the change is recorded for saveRef.
                    DOVar var = UpSerial.FromBinaryStream(s) as DOVar;
                    processPastedVar(var);
                    _varHandler.AddVar(var);
                    if (VarHandler.IsRef && VarHandler.EditMode) _refEditModified = true;
                    pastedVars.Add(var);
                }
                updateUI();
                // New variables are found again by name and properties, because updateUI rebuilds
                // the rows.
                selectVars(pastedVars);
            }
            else if (dataObj.GetDataPresent(DataFormats.Text))
            {
                // Line endings are normalised to CRLF, so "a\nb" and "a\r\nb" split the same way
                // below.
                string text = (dataObj.GetData(DataFormats.Text) as string)?.Replace("\r\n", "\n").Replace("\n", "\r\n");
                if (text != null)
                {
                    int rowCopySelected = -1, rowCopyIndex = 0, colCopySelected = -1, colCopyIndex = 0;
                    int rowPasteIndex = dgVars.Rows.Count;

                    if (string.IsNullOrEmpty(text)) return;

                    // Finds the first selected row and column and counts the selected rows.
                    // colCopyIndex is reset for every row, so after the loop it holds the
                    // selected-cell count of the grid's last row.
                    for (int i = 0; i < dgVars.Rows.Count; i++)
                    {
                        bool isRowSelected = false;
                        colCopyIndex = 0;
                        for (int j = 0; j < dgVars.Rows[i].Cells.Count; j++)
                        {
                            if (dgVars.Rows[i].Cells[j].Selected)
                            {
                                if (colCopySelected == -1) colCopySelected = j;
                                colCopyIndex++;
                                isRowSelected = true;
                            }
                        }
                        if (isRowSelected)
                        {
                            if (rowCopySelected == -1) rowCopySelected = i;
                            rowCopyIndex++;
                        }
                    }

                    // One trailing line break is dropped so it does not create an empty extra row.
                    if (text.EndsWith("\r\n")) text = text.Remove(text.Length - 2);

                    string[] copyRows = text.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                    // Repeat factor for the text block: with 4 selected rows and 2 text lines the
                    // block is pasted twice (rowCount 4); with fewer selected rows than lines it
                    // is pasted once.
                    int rowMulti = rowCopyIndex / copyRows.Length;
                    if (rowMulti == 0) rowMulti++;
                    int rowCount = rowMulti * copyRows.Length;

                    // rowPasteIndex - 1 is the grid's last row, so the net effect is that the last
                    // row's cells end up deselected.
                    for (int j = 0; j < dgVars.Rows[dgVars.Rows.Count - 1].Cells.Count; j++)
                    {
                        dgVars.Rows[rowPasteIndex - 1].Cells[j].Selected = dgVars.Rows[dgVars.Rows.Count - 1].Cells[j].Selected;
                        dgVars.Rows[dgVars.Rows.Count - 1].Cells[j].Selected = false;
                    }
                    List<DataGridViewCell> pastedCells = new List<DataGridViewCell>();
                    for (int i = 0; i < rowCount; )
                    {
                        // Column repeat factor is taken from the first text line, like the row
                        // factor above.
                        string[] copyCols = copyRows[0].Split('\t');
                        int colMulti = colCopyIndex / copyCols.Length;
                        if (colMulti == 0) colMulti++;
                        int colCount = colMulti * copyCols.Length;

                        for (int j = 0; j < colCount; )
                        {
                            for (int k = 0; k < copyRows.Length; k++)
                            {
                                copyCols = copyRows[k].Split('\t');
                                for (int l = 0; l < copyCols.Length; l++)
                                {
                                    // Values beyond the grid's last column are dropped for the
                                    // rest of that text line.
                                    if (colCopySelected + j + l > dgVars.Columns.Count - 1) break;
                                    // Empty text fields become null, which empties the target
                                    // cell.
                                    if (copyCols[l].Equals(string.Empty)) copyCols[l] = null;

                                    int columnIndex = colCopySelected + j + l;
                                    int rowIndex = rowCopySelected + i + k;
                                    // Check-box and icon columns are never written.
                                    if (!columnIndex.Equals(cUsed.Index) && !columnIndex.Equals(cDO.Index))
                                    {
                                        // Target at or past the new-row position appends a grid
                                        // row with a freshly created variable, so the text can
                                        // extend the list.
                                        if (rowIndex >= dgVars.RowCount - 1)
                                        {
                                            int index = dgVars.Rows.Add(new DataGridViewRow());
                                            DataGridViewRow row = dgVars.Rows[index];
                                            DOVar newVar = _varHandler.CreateVar();
                                            _varHandler.AddVar(newVar);
                                            if (VarHandler.IsRef && VarHandler.EditMode) _refEditModified = true;
                                            row.Tag = newVar;
                                            updateUI();
                                        }
                                        if (columnIndex.Equals(cNr.Index) && copyCols[l] != null)
                                        {
                                            ushort nr;
                                            // Number that is not a valid ushort (e.g. "abc" or
                                            // "70000") clears the cell instead of raising a grid
                                            // data error.
                                            if (!ushort.TryParse(copyCols[l], out nr))
                                            {
                                                dgVars[columnIndex, rowIndex].Value = null;
                                            }
                                            else
                                            {
                                                dgVars[columnIndex, rowIndex].Value = nr;
                                            }
                                        }
                                        else if (columnIndex.Equals(cType.Index))
                                        {
                                            DOTYPE doType = DOTYPE.NONE;
                                            try
                                            {
                                                // Localized type names are converted back to DOTYPE;
                                                // any failure, including null, leaves NONE.
                                                doType = UPLocalizedEnumConverter.ConvertFromString<DOTYPE>(copyCols[l]);
                                            }
                                            catch { }
                                            dgVars[columnIndex, rowIndex].Value = doType;
                                        }
                                        else
                                        {
                                            dgVars[columnIndex, rowIndex].Value = copyCols[l];
                                        }
                                        pastedCells.Add(dgVars[columnIndex, rowIndex]);
                                    }
                                }
                            }
                            // Steps by the column count of the last text line processed.
                            j += copyCols.Length;
                        }
                        i += copyRows.Length;
                    }
                    // Only the written cells stay selected.
                    dgVars.ClearSelection();
                    foreach (DataGridViewCell cell in pastedCells)
                    {
                        cell.Selected = true;
                    }
                }
            }
            updateUI();
        }

        /// <summary>
        /// Appends a new variable, rebuilds the grid and selects its row, which is Rows.Count-2
        /// because the last row is the new-row placeholder.
        /// </summary>
        private void contextAdd_Click(object sender, EventArgs e)
        {
            DOVar newVar = _varHandler.CreateVar();
            _varHandler.AddVar(newVar);
            if (VarHandler.IsRef && VarHandler.EditMode) _refEditModified = true;
            updateUI();
            dgVars.ClearSelection();
            dgVars.Rows[dgVars.Rows.Count - 2].Selected = true;
            dgVars.CurrentCell = dgVars[cVar.Index, dgVars.Rows.Count - 2];
        }

        private void contextDel_Click(object sender, EventArgs e)
        {
            delete(false, false);
        }

        /// <summary>
        /// Reloads the linked list from its source and rebuilds the grid.
        /// </summary>
        private void contextRefresh_Click(object sender, EventArgs e)
        {
            _varHandler.ReloadRef(true);
            updateUI();
        }

        private void contextEdit_Click(object sender, EventArgs e)
        {
            if (dgVars.SelectedCells.Count == 1)
                dgVars.BeginEdit(true);
        }

        /// <summary>
        /// -1 moves the selected block up one row and 1 moves it down; see moveRows.
        /// </summary>
        private void contextUp_Click(object sender, EventArgs e)
        {
            moveRows(dgVars.SelectedRows, -1);
        }

        private void contextDown_Click(object sender, EventArgs e)
        {
            moveRows(dgVars.SelectedRows, 1);
        }

        private void contextSelAll_Click(object sender, EventArgs e)
        {
            dgVars.ClearSelection();
            foreach (DataGridViewRow row in dgVars.Rows)
            {
                if (!row.IsNewRow)
                    row.Selected = true;
            }

        }

        /// <summary>
        /// Flips each row's selection but never selects the new-row placeholder.
        /// </summary>
        private void contextInvertSel_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dgVars.Rows)
            {
                row.Selected = !row.Selected;
                if (row.IsNewRow)
                    row.Selected = false;
            }
        }

        protected virtual void contextImport_Click(object sender, EventArgs e)
        {
            openOrImport();
        }

        /// <summary>
        /// Import into a non-empty list needs confirmation; an empty list imports at once.
        /// </summary>
        protected virtual bool querryImpot()
        {
            return VarHandler.VarLib.Vars.Count == 0 || _msg.OkCancelHandler(StringsUPT.DOVarListExistsImport) == DialogResult.OK;
        }

        private void contextExport_Click(object sender, EventArgs e)
        {
            saveOrExport();
        }

        /// <summary>
        /// Links the list to an external file chosen by the user. For a non-empty, unlinked list
        /// the user confirms first, with an extra line when the library is a subclass of DOVarLib.
        /// The chosen folder is remembered.
        /// </summary>
        protected virtual void contextLink_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = StringsUPT.DOVarLink;
            dlg.Filter = string.Format("{0}|{1}", StringsUPT.DOVarOpenImportUVDXFilter, StringsUPT.DOVarOpenImportUVDFilter);
            dlg.InitialDirectory = UPTX.Properties.Settings.Default.DirectoryForUvdFiles;
            dlg.FilterIndex = 0;
            dlg.Multiselect = false;
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                string msg = StringsUPT.DOVarListExistsLink;
                if (!_varHandler.VarLib.GetType().Equals(typeof(DOVarLib))) msg += "\r\n" + StringsUPT.DOVarListExistsExtendDelDats;
                if (_varHandler.VarLib.Vars.Count > 0 && !_varHandler.IsRef && _msg.OkCancelHandler(msg) == DialogResult.Cancel) return;
                using (UpCursor.WaitCursor)
                {
                    _varHandler.LinkUVD(dlg.FileName, false);
                    UPTX.Properties.Settings.Default.DirectoryForUvdFiles = Path.GetDirectoryName(dlg.FileName);
                }
            }
        }

        /// <summary>
        /// Unloads the linked list and marks the handler modified so the change gets saved.
        /// </summary>
        protected virtual void contextRemLink_Click(object sender, EventArgs e)
        {
            _varHandler.RefLoader.Unload();
            _varHandler.SetModified();
        }

        /// <summary>
        /// Opens the interactive path replacement for the handler's reference and marks the loader
        /// modified only when a replacement was made.
        /// </summary>
        private void contextChangeRef_Click(object sender, EventArgs e)
        {
            if (SciPathOperator.InteractiveReplace(new List<ILorvaraPathReferenceObject>() { _varHandler }, _imageProvider, _msg)) _varHandler.RefLoader.SetModified();
        }

        private void contextEditRef_Click(object sender, EventArgs e)
        {
            using (FormPathEdit fpe = new FormPathEdit(_varHandler, _msg))
            {
                if (fpe.ShowDialog(this) == DialogResult.OK) _varHandler.RefLoader.SetModified();
            }
        }

        protected virtual void contextExtJob_DropDownOpened(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Loads the current referenced file; editing is enabled only for the edit menu entry or
        /// the toolbar load button, other senders load it read-only.
        /// </summary>
        protected virtual void contextExtJob_Show_Click(object sender, EventArgs e)
        {
            bool edit = contextExtJob_Edit.Equals(sender) || tbExtJobLoad.Equals(sender);
            _varHandler.RefLoader.BeginLoad(_varHandler.RefLoader.CurrentFileEntry, edit);
        }

        /// <summary>
        /// Save is skipped only when the sender is one of the save entries, and the reference is
        /// closed only for the close entries. Every call ends in saveRef(save, close), which may
        /// prompt.
        /// </summary>
        protected virtual void contextExtJob_Close_Click(object sender, EventArgs e)
        {
            bool save = !contextExtJob_Save.Equals(sender) && !tbExtJobSave.Equals(sender);
            bool close = contextExtJob_Close.Equals(sender) || tbExtJobClose.Equals(sender);
            saveRef(save, close);
        }

        private void upDesc_CommandClicked(object sender, EventArgs e)
        {
            contextExtJob_Show.PerformClick();
        }

        /// <summary>
        /// Reuses the main context logic and copies its results to the two entries of the reference
        /// text box menu.
        /// </summary>
        private void contextRef_Opened(object sender, EventArgs e)
        {
            context_Opened(sender, e);
            contextRefChange.Enabled = contextChangeRef.Enabled;
            contextRefEdit.Enabled = contextEditRef.Enabled;
        }

        /// <summary>
        /// Tooltip shows the full reference path, which may be wider than the read-only box;
        /// toggling Active makes the new text take effect.
        /// </summary>
        private void txRef_MouseEnter(object sender, EventArgs e)
        {
            if (txRef.Text != string.Empty)
            {
                toolTip.Active = false;
                toolTip.SetToolTip(txRef, txRef.Text);
                toolTip.Active = true;
            }
        }

        /// <summary>
        /// Turns an empty input into null when the parsed value's type is a nullable generic, and
        /// marks parsing done so the grid does not convert it further.
        /// </summary>
        private void dgVars_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            Type trgType = e.Value.GetType();
            if (trgType.IsGenericType 
                && trgType.GetGenericTypeDefinition() == typeof(Nullable<>)
                && e.Value as string == string.Empty)
            {
                e.Value = null;
                e.ParsingApplied = true;
            }
        }

        /// <summary>
        /// Parsing errors are reported with the typed text and the cell is reopened for editing so
        /// the user can correct it; other grid data errors only show the exception message. Headers
        /// and calls before _msg is set are ignored.
        /// </summary>
        private void dgVars_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            DataGridView grid = sender as DataGridView;
            if (_msg != null && e.ColumnIndex >= 0 && e.RowIndex >= 0)
            {
                if ((e.Context & DataGridViewDataErrorContexts.Parsing) == DataGridViewDataErrorContexts.Parsing)
                {
                    _msg.ExceptionHandler(Strings.InvalideFormatFormat(grid[e.ColumnIndex, e.RowIndex].EditedFormattedValue));
                    grid.CurrentCell = grid[e.ColumnIndex, e.RowIndex];
                    grid.BeginEdit(true);
                }
                else
                    _msg.ExceptionHandler(e.Exception.Message);
            }
        }

        /// <summary>
        /// After a header-click sort, the handler's list is rebuilt in the grid's new order, so the
        /// sort becomes the stored order and the list is marked modified.
        /// </summary>
        private void dgVars_Sorted(object sender, EventArgs e)
        {
            _varHandler.VarLib.Vars.Clear();
            foreach (DataGridViewRow row in dgVars.Rows)
            {
                if (!row.IsNewRow && row.Tag != null)
                    _varHandler.VarLib.Vars.Add(row.Tag as DOVar);
            }
            _varHandler.VarLib.SetModified();
            updateVarView();
        }

        /// <summary>
        /// Writes an edited cell into its DOVar. Only cells left of cUsed are handled, and not
        /// while dgPropUpdating is set. An edit in the new row first creates and adds a variable.
        /// Accepted edits mark the variable or reference modified and refresh that row with
        /// verification texts; rejected ones redraw all rows from the model so the old value comes
        /// back.
        /// </summary>
        protected virtual void dgVars_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && !dgPropUpdating && e.ColumnIndex < cUsed.Index)
            {
                DataGridViewRow dgRow = dgVars.Rows[e.RowIndex];
                DataGridViewColumn dgCol = dgVars.Columns[e.ColumnIndex];
                DataGridViewCell cell = dgRow.Cells[e.ColumnIndex];
                DOVar rowVar = dgRow.Tag as DOVar;
                bool updateRow = true;
                bool initialText = false;
                if (rowVar == null)
                {
                    rowVar = _varHandler.CreateVar();
                    _varHandler.AddVar(rowVar);
                    if (VarHandler.IsRef && VarHandler.EditMode) _refEditModified = true;
                    dgRow.Tag = rowVar;
                    // First value typed into a new row also becomes the DO name below.
                    initialText = true;
                    updateUI();
                }
                if (dgCol.Equals(cDO))
                {
                    return;
                }
                if (dgCol.Equals(cVar))
                {
                    // Empty name, a name already used by another variable, or an invalid name is
                    // reported and rejected; renaming to the same name does nothing.
                    if (string.IsNullOrEmpty(cell.Value as string))
                    {
                        _msg.ExceptionHandler(StringsUPT.VerifyDOVarMin);
                        updateRow = false;
                    }
                    else if(rowVar.Name != cell.Value as string)
                    {
                        DOVar tmpVar = _varHandler.VarLib.Vars.GetVarByVarName(cell.Value as string);
                        if(tmpVar != null && !rowVar.Equals(tmpVar))
                        {
                            _msg.ExceptionHandler(StringsUPT.DOVarExistsFormat(cell.Value as string));
                            updateRow = false;
                        }
                        else if (!DOVar.IsValideVarName(cell.Value as string))
                        {
                            _msg.ExceptionHandler(StringsUPT.VerifyDOVarInvalideInfoFormat(cell.Value as string));
                            updateRow = false;
                        }
                        else
                        {
                            rowVar.Rename(cell.Value as string);
                            if (initialText) rowVar.DOName = cell.Value as string;
                        }
                    }

                }
                else if (dgCol.Equals(cType))
                {
                    if (cell.Value is DOTYPE) rowVar.DOType = (DOTYPE)cell.Value;
                    else rowVar.DOType = DOTYPE.NONE;

                    // A number is suggested only when the variable has none and the type is not
                    // NONE: 1 for types up to STORE in enum order, none for CULINK, otherwise the
                    // next free number of the list.
                    if (!rowVar.DONr.HasValue && rowVar.DOType != DOTYPE.NONE)
                    {
                        if (rowVar.DOType <= DOTYPE.STORE)
                        {
                            rowVar.DONr = 1;
                        }
                        else if (rowVar.DOType == DOTYPE.CULINK)
                        {
                            rowVar.DONr = null;
                        }
                        else
                        {
                            // Collects and sorts the numbers already in use and scans upward from
                            // 2. E.g. [1,2,3,5]: 2 and 3 are taken, the next candidate 4 is below
                            // 5, so 4 is used. A candidate of 55 jumps to 61, and one above 62
                            // wraps back to 2.
                            List<ushort> donrs = new List<ushort>();
                            foreach (DOVar var in _varHandler.VarLib.Vars.FindAll(v => v.DONr.HasValue))
                            {
                                donrs.Add(var.DONr.Value);
                            }
                            donrs.Sort();
                            ushort nextFreeNr = 2;
                            for (int i = 0; i < donrs.Count; i++)
                            {
                                if (nextFreeNr != 0 && nextFreeNr < donrs[i]) break;
                                if (donrs[i] != 0) nextFreeNr = (ushort)(donrs[i] + 1);
                                if (nextFreeNr == 55) nextFreeNr = 61;
                                if (nextFreeNr > 62) nextFreeNr = 2;
                            }

                            rowVar.DONr = nextFreeNr;
                        }
                    }
                    // Full view refresh so the number column shows the suggested value.
                    updateVarView();
                }
                else if (dgCol.Equals(cNr))
                {
                    // For CULINK the value is still stored, but the grid is redrawn from the model
                    // instead of the row being marked modified.
                    if (rowVar.DOType == DOTYPE.CULINK)
                    {
                        updateRow = false;
                    }
                    rowVar.DONr = cell.Value as ushort?;
                }
                else if (dgCol.Equals(cName))
                {
                    rowVar.DOName = cell.Value as string;
                }
                else if (dgCol.Equals(cDesc))
                {
                    rowVar.DODesc = cell.Value as string;
                }
                if (updateRow)
                {
                    if (VarHandler.IsRef && VarHandler.EditMode) _refEditModified = true;
                    else rowVar.SetModified();
                    dgVars.UpdateRow(dgRow);
                    updateErrorTexts(dgRow, (dgRow.Tag as DOVar).Verify());
                }
                else
                {
                    // Guard set during the redraw so the restored values do not come back into
                    // this handler.
                    dgPropUpdating = true;
                    dgVars.UpdateRows();
                    dgPropUpdating = false;
                }
            }
        }

        /// <summary>
        /// Context menu is detached while a cell is edited, so right-click reaches the editing
        /// control; CellEndEdit puts it back.
        /// </summary>
        private void dgVars_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            dgVars.ContextMenuStrip = null;
        }

        private void dgVars_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            dgVars.ContextMenuStrip = contextDO;
        }

        protected virtual void dgVars_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        #region Update

        /// <summary>
        /// Brings grid and commands in line with the handler: read-only state and colours,
        /// reference panel and path, an error panel in place of the grid when the linked file
        /// cannot be reached, and which commands each mode shows. Does nothing without a handler.
        /// </summary>
        protected virtual void updateUI()
        {
            if (_varHandler != null)
            {
                bool isRef = _varHandler.IsRef;
                cDO.DefaultCellStyle.NullValue = null;
                cAX.DefaultCellStyle.NullValue = null;

                // Writes _readonly as well, so any value set through ReadOnly is replaced on every
                // call.
                dgVars.ReadOnly = _readonly = isRef && !_varHandler.RefLoader.EditMode;
                cUsed.ReadOnly = cDO.ReadOnly = cAX.ReadOnly = true;
                dgVars.BackgroundColor = dgVars.DefaultCellStyle.BackColor = _readonly ? UPColors.BackReadOnly : UPColors.BackNormal;
                pRef.Visible = isRef;
                txRef.Text = isRef ? _varHandler.RefFileEntry.FullName : null;
                // Reference entry with size 0 and no write time is treated as an unreachable
                // linked file.
                bool isEmbeddedRefPathInvalid = isRef && _varHandler.RefFileEntry.USize == 0 && _varHandler.RefFileEntry.LWrite == DateTime.MinValue;
                if (isEmbeddedRefPathInvalid)
                {
                    upDesc.Msg = Strings.LinkExtNoAccess;
                    upDesc.Icon = SystemIcons.Error;
                }
                else
                {
                    updateVarView();
                }
                // Grid and info panel are exclusive: the info panel shows only for an unreachable
                // link.
                dgVars.Visible = !(upDesc.Visible = isEmbeddedRefPathInvalid);
                // On an unreachable link only the import, link, unlink, refresh and path entries
                // stay visible, so the user can repair the link.
                foreach (ToolStripItem tsmi in contextDO.Items)
                {
                    if (!tsmi.Equals(contextImport)
                        && !tsmi.Equals(contextLink)
                        && !tsmi.Equals(contextRemLink)
                        && !tsmi.Equals(contextSepImp)
                        && !tsmi.Equals(contextRefresh)
                        && !tsmi.Equals(contextSepChangeRef)
                        && !tsmi.Equals(contextChangeRef)
                        && !tsmi.Equals(contextEditRef))
                        tsmi.Visible = !isEmbeddedRefPathInvalid;
                }

                this.ShowIcon = _singleApp;
                mainmenu.Visible = _singleApp;
                // File commands show only in standalone mode, link and import commands only when
                // hosted; export, data delete, icon, used and AX columns are always hidden in this
                // form.
                tbNew.Visible = tbOpen.Visible = tbSave.Visible = tbSepNew.Visible = _singleApp;
                contextImport.Visible = tbImp.Visible = contextLink.Visible = tbLink.Visible = contextRemLink.Visible = tbRemLink.Visible = !_singleApp;
                contextExport.Visible = tbExp.Visible = false;
                contextSepChangeRef.Visible = contextChangeRef.Visible = contextEditRef.Visible = contextRefList.Visible = !_singleApp;
                contextDeleteDats.Visible = contextSepData.Visible = false;
                cDO.Visible = cUsed.Visible = false;
                cAX.Visible = tbAx.Visible = tbSepAx.Visible = false;
            }
        }

        /// <summary>
        /// Selects each row whose variable matches one of the given ones by name and properties;
        /// returns true if at least one row was selected.
        /// </summary>
        private bool selectVars(DOVarList vars)
        {
            bool foundAnyEntry = false;
            dgVars.ClearSelection();
            foreach (DataGridViewRow dgvr in dgVars.Rows)
            {
                if (dgvr.Tag is DOVar)
                {
                    foreach (DOVar v in vars)
                    {
                        if (v.NameEquals(dgvr.Tag as DOVar) && v.PropsEquals(dgvr.Tag as DOVar))
                        {
                            dgvr.Selected = true;
                            foundAnyEntry = true;
                        }
                    }
                }
            }

            return foundAnyEntry;
        }

        /// <summary>
        /// Rebuilds the grid rows from the handler's list, unless a cell is being edited, and
        /// refreshes every row's verification texts. Runs on the grid's thread with a wait cursor
        /// and with SelectDO suppressed.
        /// </summary>
        protected virtual void updateVarView()
        {
            MethodInvoker act = delegate
            {
                using (UpCursor.WaitCursor)
                {
                    _suppressSelect = true;
                    if (!dgVars.IsCurrentCellInEditMode)
                        dgVars.UpdateRows(new List<IDataGridViewRowAdapter>(_varHandler.VarLib.Vars));
                    foreach (DataGridViewRow dgvrow in dgVars.Rows)
                    {
                        if (dgvrow.Tag is DOVar)
                        {
                            updateErrorTexts(dgvrow, (dgvrow.Tag as DOVar).Verify());
                        }
                    }
                    _suppressSelect = false;
                }
            };
            if(dgVars.InvokeRequired)
                dgVars.Invoke(act);
            else
                act();
            
        }

        /// <summary>
        /// Moves a selected block one row up or down by taking the neighbouring variable out and
        /// putting it on the other side of the block.
        /// </summary>
        private void moveRows(DataGridViewSelectedRowCollection rows, short direction)
        {
            if (rows.Count == 0) return;
            // rows[0] is treated as the bottom row and the last entry as the top row: with rows
            // 2–4 selected, firstIndex is 4 and lastIndex 2.
            int lastIndex = rows[rows.Count - 1].Index;
            int firstIndex = rows[0].Index;

            // Placeholder row as the bottom entry is deselected and the next row is used as the
            // block's bottom.
            if (rows[0].IsNewRow)
            {
                firstIndex = rows[1].Index;
                rows[0].Selected = false;
            }

            // Down, with the block at 2–4: Vars[5] is removed and put in at index 2, so the block
            // now covers 3–5.
            if (direction > 0 && firstIndex < dgVars.Rows.Count - 2)
            {
                DOVar tmpVar = _varHandler.VarLib.Vars[firstIndex + 1];
                _varHandler.VarLib.Vars.Remove(tmpVar);
                _varHandler.VarLib.Vars.Insert(lastIndex, tmpVar);
            }
            // Up, with the block at 2–4: Vars[1] is removed and put in at index 4, giving
            // [0,A,B,C,1,...], so the block now covers 1–3.
            if (direction < 0 && lastIndex > 0)
            {
                DOVar tmpVar = _varHandler.VarLib.Vars[lastIndex - 1];
                _varHandler.VarLib.Vars.Remove(tmpVar);
                _varHandler.VarLib.Vars.Insert(firstIndex, tmpVar);
            }
            // Sort glyph is cleared because the manual order no longer follows the sorted column.
            if (dgVars.SortedColumn != null) dgVars.SortedColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
            _varHandler.VarLib.SetModified();
            updateVarView();
        }

        /// <summary>
        /// Without selected rows only text can be pasted (into cells); with rows selected,
        /// serialized variables or text.
        /// </summary>
        private bool canPaste()
        {
            string[] formats = new string[] { DOVar.Format.Name, DataFormats.Text };
            bool[] clipData = new bool[formats.Length];
            for (int i = 0; i < formats.Length; i++)
            {
                clipData[i] = Clipboard.ContainsData(formats[i]);
            }

            if (dgVars.SelectedRows.Count == 0)
            {
                return clipData[1];
            }
            return clipData[0] || clipData[1];
        }

        /// <summary>
        /// Clears all error texts of a row, then attaches each verification result to the column it
        /// concerns as "short\r\nlong". Codes without a mapped column are not shown in the row.
        /// </summary>
        protected void updateErrorTexts(DataGridViewRow row, List<VerifyResult> msgs)
        {
            foreach (DataGridViewCell cell in row.Cells)
            {
                cell.ErrorText = null;
            }
            foreach (VerifyResult msg in msgs)
            {
                DataGridViewColumn dataColumn = null;
                if (msg.Code == VERIFY_CODE.V2_DOVAR_NAME) dataColumn = cVar;
                else if (msg.Code == VERIFY_CODE.V2_DOVAR_DOTYPE_MISSING_VALUE) dataColumn = cType;
                else if (msg.Code == VERIFY_CODE.V2_DOVAR_DONR_LIMIT_RANGE) dataColumn = cNr;
                else if (msg.Code == VERIFY_CODE.V2_DOVAR_DONAME_LIMIT || msg.Code == VERIFY_CODE.V2_DOVAR_DONAME_SPACE) dataColumn = cName;
                if (dataColumn != null)
                {
                    row.Cells[dataColumn.Index].ErrorText = string.Format("{0}\r\n{1}", msg.ShortDesc, msg.LongDesc);
                }
            }
        }
        #endregion

        #region controller

        /// <summary>
        /// Removes the variables of the given rows from the handler and rebuilds the grid. Then
        /// selects the row at the smallest deleted index, or the one above when that index is now
        /// the placeholder. E.g. with 5 data rows, deleting rows 3 and 4 leaves 3 data rows, so row
        /// 2 is selected.
        /// </summary>
        private void deleteRows(List<DataGridViewRow> rows)
        {
            int minIndex = dgVars.Rows.Count;
            foreach (DataGridViewRow row in rows)
            {
                if (!row.IsNewRow)
                {
                    minIndex = Math.Min(minIndex, row.Index);
                    if (row.Tag is DOVar) _varHandler.RemoveVar(row.Tag as DOVar);
                }
            }
            dgVars.ClearSelection();
            updateVarView();
            if (dgVars.Rows.Count > 1) dgVars.Rows[minIndex < dgVars.Rows.Count - 1 ? minIndex : minIndex - 1].Selected = true;
            this.Focus();
        }

        /// <summary>
        /// Ends an edit session on a referenced list: if it was changed, the user chooses to save,
        /// discard or cancel. Cancel returns false; a failed save also returns false. Afterwards
        /// the reference is reloaded read-only when bReload is set, or edit mode is switched off
        /// when closing.
        /// </summary>
        private bool saveRef(bool bClose, bool bReload)
        {
            // Entry is captured before the prompt, so the reload uses the file that was active
            // when this method began.
            UzLib.Uz.FileEntry fe = _varHandler.RefFileEntry;
            if (_refEditModified)
            {
                switch (_msg.YesNoCancelHandler(StringsUPX.SaveInExtFormat(_varHandler.RefFileEntry.FullName)))
                {
                    case DialogResult.Cancel:
                        return false;

                    // Discarding unloads the edited data only when closing; otherwise the unsaved
                    // edits remain.
                    case DialogResult.No:
                        if (bClose)
                        {
                            _varHandler.RefLoader.Unload();
                            _refEditModified = false;
                        }
                        break;

                    case DialogResult.Yes:
                        // On verification errors the method returns whatever the message handler
                        // returns, and nothing is saved.
                        if (_varHandler.Verify(true).Count > 0) return _msg.ExceptionHandler(StringsUPT.DOVarErrors);
                        
                        if (_varHandler.RefLoader.Save())
                        {
                            _refEditModified = false;
                            if (bClose)
                            {
                                _varHandler.RefLoader.Unload();
                            }
                        }
                        else return false;
                        break;
                }
            }
            if (bReload)
            {
                if (fe != null) _varHandler.RefLoader.BeginLoad(fe, false);
            }
            else if (bClose && _varHandler.RefLoader.EditMode)
            {
                _varHandler.RefLoader.EditMode = false;
            }
            return true;

        }

        /// <summary>
        /// Deletes selected rows after confirmation. With whole rows selected those rows are
        /// deleted. Otherwise cells in the variable or icon column, or any cell when delRow is set,
        /// mark their row for deletion, and all other selected cells are only emptied. The
        /// placeholder row is never deleted.
        /// </summary>
        protected virtual void delete(bool delRow, bool cut)
        {
            List<DataGridViewRow> rows2Delete = new List<DataGridViewRow>();
            if (dgVars.SelectedRows.Count > 0)
            {
                foreach (DataGridViewRow row in dgVars.SelectedRows)
                {
                    if (!row.IsNewRow) rows2Delete.Add(row);
                }
            }
            else
            {
                foreach (DataGridViewCell cell in dgVars.SelectedCells)
                {
                    if ((cell.OwningColumn.Equals(cVar) || cell.OwningColumn.Equals(cDO)) | delRow)
                    {
                        if (!cell.OwningRow.IsNewRow)
                            rows2Delete.Add(cell.OwningRow);
                    }
                    else
                    {
                        // Emptying a cell goes through dgVars_CellValueChanged, so the DOVar
                        // property is cleared there; an emptied name cell is rejected there.
                        cell.Value = null;
                    }
                }
            }
            if (rows2Delete.Count > 0)
            {
                string msg = string.Empty;
                if (cut) msg = StringsUPT.DOVarCut;
                else msg = StringsUPT.DOVarDel;
                // Hook rowsContainsData is false here; when a derived form returns true, a warning
                // about attached data is appended.
                if (rowsContainsData(rows2Delete)) msg += "\r\n\r\n" + StringsUPT.DoVarDelAdviceDelData;
                if (_msg.QuestionHandler(msg) == DialogResult.Yes)
                {
                    deleteRows(rows2Delete);
                }
                else
                {
                    // Focus goes back to the form after a refusal so keyboard commands keep
                    // working.
                    this.Focus();
                }
            }
        }

        /// <summary>
        /// Hook for derived forms; this form reports no attached data for any row.
        /// </summary>
        protected virtual bool rowsContainsData(List<DataGridViewRow> delrows)
        {
            return false;
        }

        /// <summary>
        /// Hook called for each pasted variable before it is added; this form leaves it unchanged.
        /// </summary>
        protected virtual void processPastedVar(DOVar var)
        {
        }

        /// <summary>
        /// Loads a .uvdx or .uvd file into the handler, from the given path or one chosen in a
        /// dialog. Standalone mode opens without asking and locks the file; hosted mode imports
        /// into the current list after querryImpot. Success adds the path to the recent list in
        /// standalone mode; a file without variables is reported.
        /// </summary>
        private bool openOrImport(string filename = null)
        {
            // Any lock held on the previous file is released first, including when the user
            // cancels the dialog.
            Unlock();
            if (filename == null)
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Title = _singleApp ? StringsUPT.DOVarOpen : StringsUPT.DOVarImport;
                dlg.Filter = string.Format("{0}|{1}", StringsUPT.DOVarOpenImportUVDXFilter, StringsUPT.DOVarOpenImportUVDFilter);
                dlg.InitialDirectory = UPTX.Properties.Settings.Default.DirectoryForUvdFiles;
                dlg.FilterIndex = 0;
                dlg.Multiselect = false;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    filename = dlg.FileName;
                    UPTX.Properties.Settings.Default.DirectoryForUvdFiles = Path.GetDirectoryName(dlg.FileName);
                }
                else
                {
                    return false;
                }
            }

            if(_singleApp || querryImpot())
            {
                using (UpCursor.WaitCursor)
                {
                    if (_singleApp)
                    {
                        // Lock failure stops the open; the handler is not touched.
                        if (!Lock(filename))
                        {
                            return false;
                        }
                    }
                    if (_varHandler.ImportUVD(filename))
                    {
                        if (_singleApp)
                            UMru.MruAdd(UPTX.Properties.Settings.Default, UPTX.Properties.Settings.Default.MruOpen, filename);
                        return true;
                    }
                    else
                    {
                        _msg.ErrorHandler(StringsUPT.FileNoVarFormat(filename));
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Writes the list to the given path or one chosen in a save dialog. In standalone mode the
        /// file lock is released for the write and then taken on the target file again, also when
        /// the export failed.
        /// </summary>
        private bool saveOrExport(string filename = null)
        {
            if (string.IsNullOrEmpty(filename))
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Title = _singleApp ? StringsUPT.DOVarSave : StringsUPT.DOVarExport;
                dlg.Filter = StringsUPT.DOVarSaveExportFilter;
                dlg.InitialDirectory = UPTX.Properties.Settings.Default.DirectoryForUvdFiles;
                dlg.FilterIndex = 0;
                dlg.DefaultExt = ".uvdx";
                // Dialog's own overwrite prompt is off because the FileOk handler asks after
                // adding the extension, so the question is about the final name.
                dlg.OverwritePrompt = false;

                dlg.FileOk += new CancelEventHandler(delegate(object sender2, CancelEventArgs e2)
                    {
                        // Name without the expected extension gets it appended, and an existing
                        // target is confirmed; answering No keeps the dialog open.
                        if (!Regex.IsMatch(dlg.FileName, string.Format(@".*\.{0}$", dlg.FilterIndex == 1 ? dlg.DefaultExt : "uvd"), RegexOptions.IgnoreCase))
                            dlg.FileName = string.Format("{0}.{1}", dlg.FileName, dlg.FilterIndex == 1 ? dlg.DefaultExt : "uvd");
                        if (File.Exists(dlg.FileName) && _msg.QuestionHandler(StringsUPT.OverwriteFileFormat(dlg.FileName)) == DialogResult.No)
                            e2.Cancel = true;
                    });

                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    filename = dlg.FileName;
                }
                else
                {
                    return false;
                }
            }

            using (UpCursor.WaitCursor)
            {
                bool exported = false;
                if (_singleApp)
                {
                    // Lock stream denies other writers, so it is closed before writing the same
                    // file.
                    Unlock();
                }
                if (_varHandler.ExportUVD(filename))
                {
                    UMru.MruAdd(UPTX.Properties.Settings.Default, UPTX.Properties.Settings.Default.MruOpen, filename);
                    UPTX.Properties.Settings.Default.DirectoryForUvdFiles = Path.GetDirectoryName(filename);
                    exported = true;

                }
                if (_singleApp)
                {
                    Lock(filename);
                }
                return exported;
            }
        }

        /// <summary>
        /// Asks whether to save a modified list before it is replaced or closed. Cancel keeps it
        /// and returns false; No discards; Yes needs a list without verification errors and a
        /// successful save. In every path that returns true the file lock is released.
        /// </summary>
        private bool closeUVDX()
        {
            if (_varHandler != null)
            {
                if (_varHandler.Modified || _varHandler.IsSubModified())
                {
                    switch (_msg.YesNoCancelHandler(StringsUPT.SaveChangeToDOList))
                    {
                        case DialogResult.Cancel:
                            return false;

                        case DialogResult.No:
                            Unlock();
                            break;

                        case DialogResult.Yes:
                            Unlock();
                            if (_varHandler.Verify(true).Count > 0) return _msg.ExceptionHandler(StringsUPT.DOVarErrors);
                            // When there is no source path, saveOrExport falls back to the save
                            // dialog.
                            if (!saveOrExport(_varHandler.VarLib.SourcePath)) return false;
                            break;
                    }
                }
            }
            Unlock();
            return true;
        }

        /// <summary>
        /// Keeps the file open for read and write with only read sharing, so other programs can
        /// read but not write it while it is loaded. An open failure returns whatever the message
        /// handler returns.
        /// </summary>
        private bool Lock(string filename)
        {
            try
            {
                _fsOpen = File.Open(filename, FileMode.Open, FileAccess.ReadWrite, FileShare.Read);
                return true;
            }
            catch (Exception ex)
            {
                return _msg.ExceptionHandler(ex.Message);
            }
        }

        /// <summary>
        /// Closes and forgets the lock stream; calling it without a lock does nothing.
        /// </summary>
        private void Unlock()
        {
            if (_fsOpen != null)
            {
                _fsOpen.Close();
                _fsOpen = null;
            }

        }
        #endregion

        private void pbClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Only a view rebuild; this form hides the check box in OnLoad.
        /// </summary>
        private void cbHideUnused_CheckedChanged(object sender, EventArgs e)
        {
            updateVarView();
        }

        /// <summary>
        /// Cut, copy, paste and delete through the Edit menu are allowed only while the grid has
        /// focus, the matching context entry is enabled and no cell is being edited.
        /// </summary>
        bool IContextEdit.CanCut
        {
            get { return dgVars.ContainsFocus && contextCut.Enabled && !dgVars.CurrentCell.IsInEditMode; }
        }

        void IContextEdit.Cut()
        {
            contextCut_Click(this, null);
        }

        bool IContextEdit.CanCopy
        {
            get { return dgVars.ContainsFocus && contextCopy.Enabled && !dgVars.CurrentCell.IsInEditMode; }
        }

        void IContextEdit.Copy()
        {
            contextCopy_Click(this, null);
        }

        bool IContextEdit.CanPaste
        {
            get { return dgVars.ContainsFocus && contextPaste.Enabled && !dgVars.CurrentCell.IsInEditMode; }
        }

        void IContextEdit.Paste()
        {
            contextPaste_Click(this, null);
        }

        bool IContextEdit.CanDelete
        {
            get { return dgVars.ContainsFocus && contextDel.Enabled && !dgVars.CurrentCell.IsInEditMode; }
        }

        void IContextEdit.Delete()
        {
            delete(false, false);
        }

        /// <summary>
        /// Directory-up navigation does not apply to this grid and always reports false.
        /// </summary>
        bool IContextEdit.CanDirUp
        {
            get { return false; }
        }

        void IContextEdit.DirUp()
        {
        }

        /// <summary>
        /// Shows the options dialog modally and disposes it afterwards.
        /// </summary>
        private void menuExtraOption_Click(object sender, EventArgs e)
        {
            using (FormOption fo = new FormOption())
            {
                fo.ShowDialog(this);
            }
        }
    }
}
