using UpControlLib;

namespace UPTX
{
    partial class FormDOVar
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDOVar));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            this.pButtons = new System.Windows.Forms.Panel();
            this.cbHideUnused = new System.Windows.Forms.CheckBox();
            this.pbClose = new System.Windows.Forms.Button();
            this.contextDO = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextCut = new System.Windows.Forms.ToolStripMenuItem();
            this.contextCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.contextPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.contextDel = new System.Windows.Forms.ToolStripMenuItem();
            this.contextSepAdd = new System.Windows.Forms.ToolStripSeparator();
            this.contextAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.contextSepEdit = new System.Windows.Forms.ToolStripSeparator();
            this.contextRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.contextEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.contextUp = new System.Windows.Forms.ToolStripMenuItem();
            this.contextDown = new System.Windows.Forms.ToolStripMenuItem();
            this.contextSelAll = new System.Windows.Forms.ToolStripMenuItem();
            this.contextInvertSel = new System.Windows.Forms.ToolStripMenuItem();
            this.contextSepImp = new System.Windows.Forms.ToolStripSeparator();
            this.contextImport = new System.Windows.Forms.ToolStripMenuItem();
            this.contextExport = new System.Windows.Forms.ToolStripMenuItem();
            this.contextLink = new System.Windows.Forms.ToolStripMenuItem();
            this.contextRemLink = new System.Windows.Forms.ToolStripMenuItem();
            this.contextSepChangeRef = new System.Windows.Forms.ToolStripSeparator();
            this.contextChangeRef = new System.Windows.Forms.ToolStripMenuItem();
            this.contextEditRef = new System.Windows.Forms.ToolStripMenuItem();
            this.contextRefList = new System.Windows.Forms.ToolStripMenuItem();
            this.contextSepData = new System.Windows.Forms.ToolStripSeparator();
            this.contextDeleteDats = new System.Windows.Forms.ToolStripMenuItem();
            this.contextRef = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextRefChange = new System.Windows.Forms.ToolStripMenuItem();
            this.contextRefEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.tbNew = new System.Windows.Forms.ToolStripButton();
            this.tbOpen = new System.Windows.Forms.ToolStripButton();
            this.tbSave = new System.Windows.Forms.ToolStripButton();
            this.tbSepNew = new System.Windows.Forms.ToolStripSeparator();
            this.tbAdd = new System.Windows.Forms.ToolStripButton();
            this.tbDel = new System.Windows.Forms.ToolStripButton();
            this.tbExtJobClose = new System.Windows.Forms.ToolStripButton();
            this.tbExtJobSave = new System.Windows.Forms.ToolStripButton();
            this.tbExtJobLoad = new System.Windows.Forms.ToolStripButton();
            this.tbSepRef = new System.Windows.Forms.ToolStripSeparator();
            this.tbImp = new System.Windows.Forms.ToolStripButton();
            this.tbRemLink = new System.Windows.Forms.ToolStripButton();
            this.tbLink = new System.Windows.Forms.ToolStripButton();
            this.tbExp = new System.Windows.Forms.ToolStripButton();
            this.tbUp = new System.Windows.Forms.ToolStripButton();
            this.tbDown = new System.Windows.Forms.ToolStripButton();
            this.tbSepAx = new System.Windows.Forms.ToolStripSeparator();
            this.tbAx = new System.Windows.Forms.ToolStripButton();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pRef = new System.Windows.Forms.Panel();
            this.txRef = new System.Windows.Forms.TextBox();
            this.pSplitDir = new System.Windows.Forms.Panel();
            this.pbChangeRef = new UpControlLib.UpTooltipButton();
            this.contextExtJob = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextExtJob_Show = new System.Windows.Forms.ToolStripMenuItem();
            this.contextExtJob_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.contextExtJob_Save = new System.Windows.Forms.ToolStripMenuItem();
            this.contextExtJob_Close = new System.Windows.Forms.ToolStripMenuItem();
            this.pDGVar = new System.Windows.Forms.Panel();
            this.dgVars = new UpControlLib.UpDataGridView();
            this.cDO = new UpControlLib.UpDataGridViewBlankImageColumn();
            this.cVar = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.cNr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cState = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.cDesc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cUsed = new UpControlLib.UpDataGridViewDisableCheckBoxColumn();
            this.cAX = new UpControlLib.UpDataGridViewBlankImageColumn();
            this.upDesc = new UpControlLib.UpInfo();
            this.mainmenu = new System.Windows.Forms.MenuStrip();
            this.menuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileNew = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileSepTopoExp = new System.Windows.Forms.ToolStripSeparator();
            this.menuFileProp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileSepMru = new System.Windows.Forms.ToolStripSeparator();
            this.menuFileMru = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileSepCloseAll = new System.Windows.Forms.ToolStripSeparator();
            this.menuFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditCut = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditDel = new System.Windows.Forms.ToolStripMenuItem();
            this.menuExtra = new System.Windows.Forms.ToolStripMenuItem();
            this.menuExtraOption = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpContent = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpSepInfo = new System.Windows.Forms.ToolStripSeparator();
            this.MenuHelpInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.upDiv = new UpControlLib.UpDivider();
            this.pButtons.SuspendLayout();
            this.contextDO.SuspendLayout();
            this.contextRef.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.pRef.SuspendLayout();
            this.contextExtJob.SuspendLayout();
            this.pDGVar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgVars)).BeginInit();
            this.mainmenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // pButtons
            // 
            this.pButtons.Controls.Add(this.cbHideUnused);
            this.pButtons.Controls.Add(this.pbClose);
            resources.ApplyResources(this.pButtons, "pButtons");
            this.pButtons.Name = "pButtons";
            // 
            // cbHideUnused
            // 
            resources.ApplyResources(this.cbHideUnused, "cbHideUnused");
            this.cbHideUnused.Name = "cbHideUnused";
            this.cbHideUnused.UseVisualStyleBackColor = true;
            this.cbHideUnused.CheckedChanged += new System.EventHandler(this.cbHideUnused_CheckedChanged);
            // 
            // pbClose
            // 
            resources.ApplyResources(this.pbClose, "pbClose");
            this.pbClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.pbClose.Name = "pbClose";
            this.pbClose.Click += new System.EventHandler(this.pbClose_Click);
            // 
            // contextDO
            // 
            this.contextDO.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.contextDO.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextCut,
            this.contextCopy,
            this.contextPaste,
            this.contextDel,
            this.contextSepAdd,
            this.contextAdd,
            this.contextSepEdit,
            this.contextRefresh,
            this.contextEdit,
            this.contextUp,
            this.contextDown,
            this.contextSelAll,
            this.contextInvertSel,
            this.contextSepImp,
            this.contextImport,
            this.contextExport,
            this.contextLink,
            this.contextRemLink,
            this.contextSepChangeRef,
            this.contextChangeRef,
            this.contextEditRef,
            this.contextRefList,
            this.contextSepData,
            this.contextDeleteDats});
            this.contextDO.Name = "contextMenuStrip";
            resources.ApplyResources(this.contextDO, "contextDO");
            this.contextDO.Opened += new System.EventHandler(this.context_Opened);
            // 
            // contextCut
            // 
            this.contextCut.Image = global::UPTX.ImagesUPTX.CUT;
            resources.ApplyResources(this.contextCut, "contextCut");
            this.contextCut.Name = "contextCut";
            this.contextCut.Click += new System.EventHandler(this.contextCut_Click);
            // 
            // contextCopy
            // 
            this.contextCopy.Image = global::UPTX.ImagesUPTX.COPY;
            resources.ApplyResources(this.contextCopy, "contextCopy");
            this.contextCopy.Name = "contextCopy";
            this.contextCopy.Click += new System.EventHandler(this.contextCopy_Click);
            // 
            // contextPaste
            // 
            this.contextPaste.Image = global::UPTX.ImagesUPTX.PASTE;
            resources.ApplyResources(this.contextPaste, "contextPaste");
            this.contextPaste.Name = "contextPaste";
            this.contextPaste.Click += new System.EventHandler(this.contextPaste_Click);
            // 
            // contextDel
            // 
            this.contextDel.Image = global::UPTX.ImagesUPTX.DELETE;
            resources.ApplyResources(this.contextDel, "contextDel");
            this.contextDel.Name = "contextDel";
            this.contextDel.Click += new System.EventHandler(this.contextDel_Click);
            // 
            // contextSepAdd
            // 
            this.contextSepAdd.Name = "contextSepAdd";
            resources.ApplyResources(this.contextSepAdd, "contextSepAdd");
            // 
            // contextAdd
            // 
            this.contextAdd.Image = global::UPTX.ImagesUPTX.VARNEW;
            resources.ApplyResources(this.contextAdd, "contextAdd");
            this.contextAdd.Name = "contextAdd";
            this.contextAdd.Click += new System.EventHandler(this.contextAdd_Click);
            // 
            // contextSepEdit
            // 
            this.contextSepEdit.Name = "contextSepEdit";
            resources.ApplyResources(this.contextSepEdit, "contextSepEdit");
            // 
            // contextRefresh
            // 
            this.contextRefresh.Name = "contextRefresh";
            resources.ApplyResources(this.contextRefresh, "contextRefresh");
            this.contextRefresh.Click += new System.EventHandler(this.contextRefresh_Click);
            // 
            // contextEdit
            // 
            resources.ApplyResources(this.contextEdit, "contextEdit");
            this.contextEdit.Name = "contextEdit";
            this.contextEdit.Click += new System.EventHandler(this.contextEdit_Click);
            // 
            // contextUp
            // 
            this.contextUp.Image = global::UPTX.ImagesUPTX.MOVEUP;
            resources.ApplyResources(this.contextUp, "contextUp");
            this.contextUp.Name = "contextUp";
            this.contextUp.Click += new System.EventHandler(this.contextUp_Click);
            // 
            // contextDown
            // 
            this.contextDown.Image = global::UPTX.ImagesUPTX.MOVEDOWN;
            resources.ApplyResources(this.contextDown, "contextDown");
            this.contextDown.Name = "contextDown";
            this.contextDown.Click += new System.EventHandler(this.contextDown_Click);
            // 
            // contextSelAll
            // 
            resources.ApplyResources(this.contextSelAll, "contextSelAll");
            this.contextSelAll.Name = "contextSelAll";
            this.contextSelAll.Click += new System.EventHandler(this.contextSelAll_Click);
            // 
            // contextInvertSel
            // 
            resources.ApplyResources(this.contextInvertSel, "contextInvertSel");
            this.contextInvertSel.Name = "contextInvertSel";
            this.contextInvertSel.Click += new System.EventHandler(this.contextInvertSel_Click);
            // 
            // contextSepImp
            // 
            this.contextSepImp.Name = "contextSepImp";
            resources.ApplyResources(this.contextSepImp, "contextSepImp");
            // 
            // contextImport
            // 
            this.contextImport.Image = global::UPTX.ImagesUPTX.VARIMP;
            resources.ApplyResources(this.contextImport, "contextImport");
            this.contextImport.Name = "contextImport";
            this.contextImport.Click += new System.EventHandler(this.contextImport_Click);
            // 
            // contextExport
            // 
            this.contextExport.Image = global::UPTX.ImagesUPTX.VAREXP;
            this.contextExport.Name = "contextExport";
            resources.ApplyResources(this.contextExport, "contextExport");
            this.contextExport.Click += new System.EventHandler(this.contextExport_Click);
            // 
            // contextLink
            // 
            this.contextLink.Image = global::UPTX.ImagesUPTX.VARREF;
            this.contextLink.Name = "contextLink";
            resources.ApplyResources(this.contextLink, "contextLink");
            this.contextLink.Click += new System.EventHandler(this.contextLink_Click);
            // 
            // contextRemLink
            // 
            this.contextRemLink.Image = global::UPTX.ImagesUPTX.DELETEREF;
            this.contextRemLink.Name = "contextRemLink";
            resources.ApplyResources(this.contextRemLink, "contextRemLink");
            this.contextRemLink.Click += new System.EventHandler(this.contextRemLink_Click);
            // 
            // contextSepChangeRef
            // 
            this.contextSepChangeRef.Name = "contextSepChangeRef";
            resources.ApplyResources(this.contextSepChangeRef, "contextSepChangeRef");
            // 
            // contextChangeRef
            // 
            this.contextChangeRef.Image = global::UPTX.ImagesUPTX.REREF;
            this.contextChangeRef.Name = "contextChangeRef";
            resources.ApplyResources(this.contextChangeRef, "contextChangeRef");
            this.contextChangeRef.Click += new System.EventHandler(this.contextChangeRef_Click);
            // 
            // contextEditRef
            // 
            this.contextEditRef.Name = "contextEditRef";
            resources.ApplyResources(this.contextEditRef, "contextEditRef");
            this.contextEditRef.Click += new System.EventHandler(this.contextEditRef_Click);
            // 
            // contextRefList
            // 
            this.contextRefList.Name = "contextRefList";
            resources.ApplyResources(this.contextRefList, "contextRefList");
            // 
            // contextSepData
            // 
            this.contextSepData.Name = "contextSepData";
            resources.ApplyResources(this.contextSepData, "contextSepData");
            // 
            // contextDeleteDats
            // 
            this.contextDeleteDats.Name = "contextDeleteDats";
            resources.ApplyResources(this.contextDeleteDats, "contextDeleteDats");
            // 
            // contextRef
            // 
            this.contextRef.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextRefChange,
            this.contextRefEdit});
            this.contextRef.Name = "contextRef";
            resources.ApplyResources(this.contextRef, "contextRef");
            this.contextRef.Opened += new System.EventHandler(this.contextRef_Opened);
            // 
            // contextRefChange
            // 
            this.contextRefChange.Image = global::UPTX.ImagesUPTX.REREF;
            this.contextRefChange.Name = "contextRefChange";
            resources.ApplyResources(this.contextRefChange, "contextRefChange");
            this.contextRefChange.Click += new System.EventHandler(this.contextChangeRef_Click);
            // 
            // contextRefEdit
            // 
            this.contextRefEdit.Name = "contextRefEdit";
            resources.ApplyResources(this.contextRefEdit, "contextRefEdit");
            this.contextRefEdit.Click += new System.EventHandler(this.contextEditRef_Click);
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbNew,
            this.tbOpen,
            this.tbSave,
            this.tbSepNew,
            this.tbAdd,
            this.tbDel,
            this.tbExtJobClose,
            this.tbExtJobSave,
            this.tbExtJobLoad,
            this.tbSepRef,
            this.tbImp,
            this.tbRemLink,
            this.tbLink,
            this.tbExp,
            this.tbUp,
            this.tbDown,
            this.tbSepAx,
            this.tbAx});
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // tbNew
            // 
            this.tbNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbNew.Image = global::UPTX.ImagesUPTX.NEW;
            resources.ApplyResources(this.tbNew, "tbNew");
            this.tbNew.Name = "tbNew";
            this.tbNew.Click += new System.EventHandler(this.menuFileNew_Click);
            // 
            // tbOpen
            // 
            this.tbOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbOpen.Image = global::UPTX.ImagesUPTX.OPEN;
            resources.ApplyResources(this.tbOpen, "tbOpen");
            this.tbOpen.Name = "tbOpen";
            this.tbOpen.Click += new System.EventHandler(this.menuFileOpen_Click);
            // 
            // tbSave
            // 
            this.tbSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbSave.Image = global::UPTX.ImagesUPTX.SAVE;
            resources.ApplyResources(this.tbSave, "tbSave");
            this.tbSave.Name = "tbSave";
            this.tbSave.Click += new System.EventHandler(this.menuFileSave_Click);
            // 
            // tbSepNew
            // 
            this.tbSepNew.Name = "tbSepNew";
            resources.ApplyResources(this.tbSepNew, "tbSepNew");
            // 
            // tbAdd
            // 
            this.tbAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbAdd.Image = global::UPTX.ImagesUPTX.VARNEW;
            resources.ApplyResources(this.tbAdd, "tbAdd");
            this.tbAdd.Name = "tbAdd";
            this.tbAdd.Click += new System.EventHandler(this.contextAdd_Click);
            // 
            // tbDel
            // 
            this.tbDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbDel.Image = global::UPTX.ImagesUPTX.DELETE;
            resources.ApplyResources(this.tbDel, "tbDel");
            this.tbDel.Name = "tbDel";
            this.tbDel.Click += new System.EventHandler(this.tbDel_Click);
            // 
            // tbExtJobClose
            // 
            this.tbExtJobClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tbExtJobClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbExtJobClose.Image = global::UPTX.ImagesUPTX.CLOSE_BLACK;
            resources.ApplyResources(this.tbExtJobClose, "tbExtJobClose");
            this.tbExtJobClose.Name = "tbExtJobClose";
            this.tbExtJobClose.Click += new System.EventHandler(this.contextExtJob_Close_Click);
            // 
            // tbExtJobSave
            // 
            this.tbExtJobSave.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tbExtJobSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbExtJobSave.Image = global::UPTX.ImagesUPTX.SAVE;
            resources.ApplyResources(this.tbExtJobSave, "tbExtJobSave");
            this.tbExtJobSave.Name = "tbExtJobSave";
            this.tbExtJobSave.Click += new System.EventHandler(this.contextExtJob_Close_Click);
            // 
            // tbExtJobLoad
            // 
            this.tbExtJobLoad.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tbExtJobLoad.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbExtJobLoad.Image = global::UPTX.ImagesUPTX.JOBEDIT;
            resources.ApplyResources(this.tbExtJobLoad, "tbExtJobLoad");
            this.tbExtJobLoad.Name = "tbExtJobLoad";
            this.tbExtJobLoad.Click += new System.EventHandler(this.contextExtJob_Show_Click);
            // 
            // tbSepRef
            // 
            this.tbSepRef.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tbSepRef.Name = "tbSepRef";
            resources.ApplyResources(this.tbSepRef, "tbSepRef");
            // 
            // tbImp
            // 
            this.tbImp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tbImp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbImp.Image = global::UPTX.ImagesUPTX.VARIMP;
            resources.ApplyResources(this.tbImp, "tbImp");
            this.tbImp.Name = "tbImp";
            this.tbImp.Click += new System.EventHandler(this.contextImport_Click);
            // 
            // tbRemLink
            // 
            this.tbRemLink.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tbRemLink.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbRemLink.Image = global::UPTX.ImagesUPTX.DELETEREF;
            resources.ApplyResources(this.tbRemLink, "tbRemLink");
            this.tbRemLink.Name = "tbRemLink";
            this.tbRemLink.Click += new System.EventHandler(this.contextRemLink_Click);
            // 
            // tbLink
            // 
            this.tbLink.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tbLink.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbLink.Image = global::UPTX.ImagesUPTX.VARREF;
            resources.ApplyResources(this.tbLink, "tbLink");
            this.tbLink.Name = "tbLink";
            this.tbLink.Click += new System.EventHandler(this.contextLink_Click);
            // 
            // tbExp
            // 
            this.tbExp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tbExp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbExp.Image = global::UPTX.ImagesUPTX.VAREXP;
            resources.ApplyResources(this.tbExp, "tbExp");
            this.tbExp.Name = "tbExp";
            this.tbExp.Click += new System.EventHandler(this.contextExport_Click);
            // 
            // tbUp
            // 
            this.tbUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbUp.Image = global::UPTX.ImagesUPTX.MOVEUP;
            resources.ApplyResources(this.tbUp, "tbUp");
            this.tbUp.Name = "tbUp";
            this.tbUp.Click += new System.EventHandler(this.contextUp_Click);
            // 
            // tbDown
            // 
            this.tbDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbDown.Image = global::UPTX.ImagesUPTX.MOVEDOWN;
            resources.ApplyResources(this.tbDown, "tbDown");
            this.tbDown.Name = "tbDown";
            this.tbDown.Click += new System.EventHandler(this.contextDown_Click);
            // 
            // tbSepAx
            // 
            this.tbSepAx.Name = "tbSepAx";
            resources.ApplyResources(this.tbSepAx, "tbSepAx");
            // 
            // tbAx
            // 
            this.tbAx.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbAx.Image = global::UPTX.ImagesUPTX.ADMPRECONF;
            resources.ApplyResources(this.tbAx, "tbAx");
            this.tbAx.Name = "tbAx";
            this.tbAx.Click += new System.EventHandler(this.tbAx_Click);
            // 
            // pRef
            // 
            this.pRef.Controls.Add(this.txRef);
            this.pRef.Controls.Add(this.pSplitDir);
            this.pRef.Controls.Add(this.pbChangeRef);
            resources.ApplyResources(this.pRef, "pRef");
            this.pRef.Name = "pRef";
            // 
            // txRef
            // 
            this.txRef.BackColor = System.Drawing.SystemColors.Control;
            this.txRef.ContextMenuStrip = this.contextRef;
            resources.ApplyResources(this.txRef, "txRef");
            this.txRef.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txRef.Name = "txRef";
            this.txRef.ReadOnly = true;
            this.txRef.MouseEnter += new System.EventHandler(this.txRef_MouseEnter);
            // 
            // pSplitDir
            // 
            resources.ApplyResources(this.pSplitDir, "pSplitDir");
            this.pSplitDir.Name = "pSplitDir";
            // 
            // pbChangeRef
            // 
            resources.ApplyResources(this.pbChangeRef, "pbChangeRef");
            this.pbChangeRef.Image = global::UPTX.ImagesUPTX.ELLIPSIS;
            this.pbChangeRef.Name = "pbChangeRef";
            this.pbChangeRef.ToolTipText = "Verknüpfung anpassen";
            this.pbChangeRef.Click += new System.EventHandler(this.contextChangeRef_Click);
            // 
            // contextExtJob
            // 
            this.contextExtJob.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextExtJob_Show,
            this.contextExtJob_Edit,
            this.contextExtJob_Save,
            this.contextExtJob_Close});
            this.contextExtJob.Name = "contextExtJob";
            resources.ApplyResources(this.contextExtJob, "contextExtJob");
            this.contextExtJob.Opened += new System.EventHandler(this.contextExtJob_DropDownOpened);
            // 
            // contextExtJob_Show
            // 
            this.contextExtJob_Show.MergeIndex = 0;
            this.contextExtJob_Show.Name = "contextExtJob_Show";
            resources.ApplyResources(this.contextExtJob_Show, "contextExtJob_Show");
            this.contextExtJob_Show.Click += new System.EventHandler(this.contextExtJob_Show_Click);
            // 
            // contextExtJob_Edit
            // 
            this.contextExtJob_Edit.Image = global::UPTX.ImagesUPTX.JOBEDIT;
            this.contextExtJob_Edit.MergeIndex = 1;
            this.contextExtJob_Edit.Name = "contextExtJob_Edit";
            resources.ApplyResources(this.contextExtJob_Edit, "contextExtJob_Edit");
            this.contextExtJob_Edit.Click += new System.EventHandler(this.contextExtJob_Show_Click);
            // 
            // contextExtJob_Save
            // 
            this.contextExtJob_Save.Image = global::UPTX.ImagesUPTX.SAVE;
            this.contextExtJob_Save.MergeIndex = 2;
            this.contextExtJob_Save.Name = "contextExtJob_Save";
            resources.ApplyResources(this.contextExtJob_Save, "contextExtJob_Save");
            this.contextExtJob_Save.Click += new System.EventHandler(this.contextExtJob_Close_Click);
            // 
            // contextExtJob_Close
            // 
            this.contextExtJob_Close.Image = global::UPTX.ImagesUPTX.CLOSE_BLACK;
            this.contextExtJob_Close.MergeIndex = 3;
            this.contextExtJob_Close.Name = "contextExtJob_Close";
            resources.ApplyResources(this.contextExtJob_Close, "contextExtJob_Close");
            this.contextExtJob_Close.Click += new System.EventHandler(this.contextExtJob_Close_Click);
            // 
            // pDGVar
            // 
            this.pDGVar.Controls.Add(this.dgVars);
            this.pDGVar.Controls.Add(this.pRef);
            this.pDGVar.Controls.Add(this.upDesc);
            resources.ApplyResources(this.pDGVar, "pDGVar");
            this.pDGVar.Name = "pDGVar";
            // 
            // dgVars
            // 
            this.dgVars.AllowSearch = true;
            this.dgVars.AllowUserToDeleteRows = false;
            this.dgVars.AllowUserToResizeRows = false;
            this.dgVars.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgVars.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgVars.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
            this.dgVars.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgVars.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.dgVars, "dgVars");
            this.dgVars.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgVars.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cDO,
            this.cVar,
            this.cType,
            this.cNr,
            this.cName,
            this.cState,
            this.cDesc,
            this.cUsed,
            this.cAX});
            this.dgVars.ContextMenuStrip = this.contextDO;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgVars.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgVars.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.dgVars.Name = "dgVars";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgVars.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgVars.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgVars.RowTemplate.Height = 24;
            this.dgVars.ShowEditingIcon = false;
            this.dgVars.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgVars_CellBeginEdit);
            this.dgVars.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgVars_CellContentDoubleClick);
            this.dgVars.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgVars_CellEndEdit);
            this.dgVars.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dgVars_CellParsing);
            this.dgVars.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgVars_CellValueChanged);
            this.dgVars.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgVars_DataError);
            this.dgVars.Sorted += new System.EventHandler(this.dgVars_Sorted);
            // 
            // cDO
            // 
            this.cDO.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.NullValue = "null";
            this.cDO.DefaultCellStyle = dataGridViewCellStyle4;
            this.cDO.Frozen = true;
            resources.ApplyResources(this.cDO, "cDO");
            this.cDO.Name = "cDO";
            this.cDO.ReadOnly = true;
            this.cDO.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // cVar
            // 
            this.cVar.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.cVar.DefaultCellStyle = dataGridViewCellStyle5;
            this.cVar.FillWeight = 80F;
            this.cVar.Frozen = true;
            resources.ApplyResources(this.cVar, "cVar");
            this.cVar.Name = "cVar";
            // 
            // cType
            // 
            this.cType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.cType.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(this.cType, "cType");
            this.cType.Name = "cType";
            this.cType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // cNr
            // 
            this.cNr.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopRight;
            this.cNr.DefaultCellStyle = dataGridViewCellStyle6;
            this.cNr.FillWeight = 35F;
            resources.ApplyResources(this.cNr, "cNr");
            this.cNr.Name = "cNr";
            // 
            // cName
            // 
            this.cName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            this.cName.DefaultCellStyle = dataGridViewCellStyle7;
            this.cName.FillWeight = 84.29216F;
            resources.ApplyResources(this.cName, "cName");
            this.cName.Name = "cName";
            // 
            // cState
            // 
            this.cState.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.cState.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(this.cState, "cState");
            this.cState.Name = "cState";
            this.cState.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.cState.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // cDesc
            // 
            this.cDesc.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            this.cDesc.DefaultCellStyle = dataGridViewCellStyle8;
            this.cDesc.FillWeight = 59.00451F;
            resources.ApplyResources(this.cDesc, "cDesc");
            this.cDesc.Name = "cDesc";
            this.cDesc.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.cDesc.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // cUsed
            // 
            this.cUsed.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopCenter;
            dataGridViewCellStyle9.NullValue = false;
            this.cUsed.DefaultCellStyle = dataGridViewCellStyle9;
            resources.ApplyResources(this.cUsed, "cUsed");
            this.cUsed.Name = "cUsed";
            this.cUsed.ReadOnly = true;
            this.cUsed.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // cAX
            // 
            this.cAX.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle10.NullValue = "null";
            dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.cAX.DefaultCellStyle = dataGridViewCellStyle10;
            resources.ApplyResources(this.cAX, "cAX");
            this.cAX.Name = "cAX";
            this.cAX.ReadOnly = true;
            this.cAX.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // upDesc
            // 
            this.upDesc.CommandText = "Aktualisieren";
            this.upDesc.CommandVisible = true;
            this.upDesc.ContextMenuStrip = this.contextDO;
            this.upDesc.DicInfo = null;
            resources.ApplyResources(this.upDesc, "upDesc");
            this.upDesc.Icon = null;
            this.upDesc.Msg = "Hilfetext";
            this.upDesc.Name = "upDesc";
            this.upDesc.CommandClicked += new System.EventHandler(this.contextRefresh_Click);
            // 
            // mainmenu
            // 
            this.mainmenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFile,
            this.menuEdit,
            this.menuExtra,
            this.menuHelp});
            resources.ApplyResources(this.mainmenu, "mainmenu");
            this.mainmenu.Name = "mainmenu";
            this.mainmenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            // 
            // menuFile
            // 
            this.menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFileNew,
            this.menuFileOpen,
            this.menuFileSave,
            this.menuFileSaveAs,
            this.menuFileSepTopoExp,
            this.menuFileProp,
            this.menuFileSepMru,
            this.menuFileMru,
            this.menuFileSepCloseAll,
            this.menuFileExit});
            this.menuFile.Name = "menuFile";
            resources.ApplyResources(this.menuFile, "menuFile");
            this.menuFile.DropDownOpening += new System.EventHandler(this.menuFile_DropDownOpening);
            this.menuFile.DropDownOpened += new System.EventHandler(this.menuFile_DropDownOpened);
            // 
            // menuFileNew
            // 
            this.menuFileNew.Image = global::UPTX.ImagesUPTX.NEW;
            resources.ApplyResources(this.menuFileNew, "menuFileNew");
            this.menuFileNew.Name = "menuFileNew";
            this.menuFileNew.Click += new System.EventHandler(this.menuFileNew_Click);
            // 
            // menuFileOpen
            // 
            this.menuFileOpen.Image = global::UPTX.ImagesUPTX.OPEN;
            resources.ApplyResources(this.menuFileOpen, "menuFileOpen");
            this.menuFileOpen.Name = "menuFileOpen";
            this.menuFileOpen.Click += new System.EventHandler(this.menuFileOpen_Click);
            // 
            // menuFileSave
            // 
            this.menuFileSave.Image = global::UPTX.ImagesUPTX.SAVE;
            resources.ApplyResources(this.menuFileSave, "menuFileSave");
            this.menuFileSave.Name = "menuFileSave";
            this.menuFileSave.Click += new System.EventHandler(this.menuFileSave_Click);
            // 
            // menuFileSaveAs
            // 
            this.menuFileSaveAs.Image = global::UPTX.ImagesUPTX.SAVEAS;
            this.menuFileSaveAs.Name = "menuFileSaveAs";
            resources.ApplyResources(this.menuFileSaveAs, "menuFileSaveAs");
            this.menuFileSaveAs.Click += new System.EventHandler(this.menuFileSaveAs_Click);
            // 
            // menuFileSepTopoExp
            // 
            this.menuFileSepTopoExp.Name = "menuFileSepTopoExp";
            resources.ApplyResources(this.menuFileSepTopoExp, "menuFileSepTopoExp");
            // 
            // menuFileProp
            // 
            this.menuFileProp.Name = "menuFileProp";
            resources.ApplyResources(this.menuFileProp, "menuFileProp");
            this.menuFileProp.Click += new System.EventHandler(this.menuFileProp_Click);
            // 
            // menuFileSepMru
            // 
            this.menuFileSepMru.Name = "menuFileSepMru";
            resources.ApplyResources(this.menuFileSepMru, "menuFileSepMru");
            // 
            // menuFileMru
            // 
            this.menuFileMru.Name = "menuFileMru";
            resources.ApplyResources(this.menuFileMru, "menuFileMru");
            // 
            // menuFileSepCloseAll
            // 
            this.menuFileSepCloseAll.MergeIndex = 17;
            this.menuFileSepCloseAll.Name = "menuFileSepCloseAll";
            resources.ApplyResources(this.menuFileSepCloseAll, "menuFileSepCloseAll");
            // 
            // menuFileExit
            // 
            this.menuFileExit.Name = "menuFileExit";
            resources.ApplyResources(this.menuFileExit, "menuFileExit");
            this.menuFileExit.Click += new System.EventHandler(this.menuFileExit_Click);
            // 
            // menuEdit
            // 
            this.menuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuEditCut,
            this.menuEditCopy,
            this.menuEditPaste,
            this.menuEditDel});
            this.menuEdit.Name = "menuEdit";
            resources.ApplyResources(this.menuEdit, "menuEdit");
            // 
            // menuEditCut
            // 
            this.menuEditCut.Image = global::UPTX.ImagesUPTX.CUT;
            resources.ApplyResources(this.menuEditCut, "menuEditCut");
            this.menuEditCut.Name = "menuEditCut";
            // 
            // menuEditCopy
            // 
            this.menuEditCopy.Image = global::UPTX.ImagesUPTX.COPY;
            resources.ApplyResources(this.menuEditCopy, "menuEditCopy");
            this.menuEditCopy.Name = "menuEditCopy";
            // 
            // menuEditPaste
            // 
            this.menuEditPaste.Image = global::UPTX.ImagesUPTX.PASTE;
            resources.ApplyResources(this.menuEditPaste, "menuEditPaste");
            this.menuEditPaste.Name = "menuEditPaste";
            // 
            // menuEditDel
            // 
            this.menuEditDel.Image = global::UPTX.ImagesUPTX.DELETE;
            resources.ApplyResources(this.menuEditDel, "menuEditDel");
            this.menuEditDel.Name = "menuEditDel";
            // 
            // menuExtra
            // 
            this.menuExtra.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuExtraOption});
            this.menuExtra.Name = "menuExtra";
            resources.ApplyResources(this.menuExtra, "menuExtra");
            // 
            // menuExtraOption
            // 
            this.menuExtraOption.Name = "menuExtraOption";
            resources.ApplyResources(this.menuExtraOption, "menuExtraOption");
            this.menuExtraOption.Click += new System.EventHandler(this.menuExtraOption_Click);
            // 
            // menuHelp
            // 
            this.menuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuHelpContent,
            this.menuHelpSepInfo,
            this.MenuHelpInfo});
            this.menuHelp.Name = "menuHelp";
            resources.ApplyResources(this.menuHelp, "menuHelp");
            // 
            // menuHelpContent
            // 
            resources.ApplyResources(this.menuHelpContent, "menuHelpContent");
            this.menuHelpContent.Name = "menuHelpContent";
            this.menuHelpContent.Tag = "Topo";
            this.menuHelpContent.Click += new System.EventHandler(this.menuHelpContent_Click);
            // 
            // menuHelpSepInfo
            // 
            this.menuHelpSepInfo.Name = "menuHelpSepInfo";
            resources.ApplyResources(this.menuHelpSepInfo, "menuHelpSepInfo");
            // 
            // MenuHelpInfo
            // 
            this.MenuHelpInfo.Name = "MenuHelpInfo";
            resources.ApplyResources(this.MenuHelpInfo, "MenuHelpInfo");
            this.MenuHelpInfo.Click += new System.EventHandler(this.menuHelpInfo_Click);
            // 
            // upDiv
            // 
            resources.ApplyResources(this.upDiv, "upDiv");
            this.upDiv.CaptionAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.upDiv.LineColorA = System.Drawing.SystemColors.ControlLightLight;
            this.upDiv.LineColorB = System.Drawing.SystemColors.ControlDarkDark;
            this.upDiv.Name = "upDiv";
            // 
            // FormDOVar
            // 
            this.AcceptButton = this.pbClose;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.pbClose;
            this.Controls.Add(this.pDGVar);
            this.Controls.Add(this.upDiv);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.pButtons);
            this.Controls.Add(this.mainmenu);
            this.Name = "FormDOVar";
            this.pButtons.ResumeLayout(false);
            this.pButtons.PerformLayout();
            this.contextDO.ResumeLayout(false);
            this.contextRef.ResumeLayout(false);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.pRef.ResumeLayout(false);
            this.pRef.PerformLayout();
            this.contextExtJob.ResumeLayout(false);
            this.pDGVar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgVars)).EndInit();
            this.mainmenu.ResumeLayout(false);
            this.mainmenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        protected System.Windows.Forms.Panel pButtons;
        private System.Windows.Forms.Button pbClose;
        protected System.Windows.Forms.ToolStrip toolStrip;
        protected System.Windows.Forms.ToolStripButton tbDel;
        protected System.Windows.Forms.ToolStripButton tbLink;
        public System.Windows.Forms.ContextMenuStrip contextDO;
        protected System.Windows.Forms.ToolStripMenuItem contextCut;
        protected System.Windows.Forms.ToolStripMenuItem contextDel;
        protected System.Windows.Forms.ToolStripMenuItem contextLink;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ContextMenuStrip contextRef;
        private System.Windows.Forms.ToolStripMenuItem contextRefChange;
        private System.Windows.Forms.ToolStripMenuItem contextRefEdit;
        protected System.Windows.Forms.TextBox txRef;
        private System.Windows.Forms.Panel pSplitDir;
        private UpTooltipButton pbChangeRef;
        protected UpDataGridView dgVars;
        private UpInfo upDesc;
        private System.Windows.Forms.ContextMenuStrip contextExtJob;
        protected internal System.Windows.Forms.Panel pRef;
        protected System.Windows.Forms.Panel pDGVar;
        protected System.Windows.Forms.CheckBox cbHideUnused;
        protected System.Windows.Forms.ToolStripMenuItem contextDeleteDats;
        protected UpDivider upDiv;
        protected System.Windows.Forms.ToolStripButton tbExtJobLoad;
        protected System.Windows.Forms.ToolStripButton tbExtJobSave;
        protected System.Windows.Forms.ToolStripButton tbExtJobClose;
        protected System.Windows.Forms.ToolStripMenuItem contextExtJob_Show;
        protected System.Windows.Forms.ToolStripMenuItem contextExtJob_Edit;
        protected System.Windows.Forms.ToolStripMenuItem contextExtJob_Save;
        protected System.Windows.Forms.ToolStripMenuItem contextExtJob_Close;
        protected System.Windows.Forms.ToolStripSeparator tbSepRef;
        protected System.Windows.Forms.ToolStripButton tbRemLink;
        protected System.Windows.Forms.ToolStripButton tbExp;
        protected System.Windows.Forms.ToolStripButton tbImp;
        protected System.Windows.Forms.ToolStripMenuItem contextImport;
        protected System.Windows.Forms.ToolStripButton tbAdd;
        protected System.Windows.Forms.ToolStripMenuItem contextCopy;
        protected System.Windows.Forms.ToolStripMenuItem contextPaste;
        protected System.Windows.Forms.ToolStripSeparator contextSepAdd;
        protected System.Windows.Forms.ToolStripMenuItem contextAdd;
        protected System.Windows.Forms.ToolStripSeparator contextSepEdit;
        protected System.Windows.Forms.ToolStripMenuItem contextRefresh;
        protected System.Windows.Forms.ToolStripMenuItem contextEdit;
        protected System.Windows.Forms.ToolStripMenuItem contextUp;
        protected System.Windows.Forms.ToolStripMenuItem contextDown;
        protected System.Windows.Forms.ToolStripMenuItem contextSelAll;
        protected System.Windows.Forms.ToolStripMenuItem contextInvertSel;
        protected System.Windows.Forms.ToolStripSeparator contextSepImp;
        protected System.Windows.Forms.ToolStripMenuItem contextExport;
        protected System.Windows.Forms.ToolStripMenuItem contextRemLink;
        protected System.Windows.Forms.ToolStripMenuItem contextChangeRef;
        protected System.Windows.Forms.ToolStripMenuItem contextEditRef;
        protected System.Windows.Forms.ToolStripSeparator contextSepChangeRef;
        protected System.Windows.Forms.ToolStripButton tbUp;
        protected System.Windows.Forms.ToolStripButton tbDown;
        protected System.Windows.Forms.ToolStripSeparator contextSepData;
        protected System.Windows.Forms.ToolStripMenuItem contextRefList;
        protected System.Windows.Forms.ToolStripButton tbOpen;
        protected System.Windows.Forms.ToolStripButton tbSave;
        protected System.Windows.Forms.ToolStripSeparator tbSepNew;
        private System.Windows.Forms.MenuStrip mainmenu;
        private System.Windows.Forms.ToolStripMenuItem menuFile;
        private System.Windows.Forms.ToolStripMenuItem menuFileNew;
        private System.Windows.Forms.ToolStripMenuItem menuFileOpen;
        private System.Windows.Forms.ToolStripMenuItem menuFileSave;
        private System.Windows.Forms.ToolStripMenuItem menuFileSaveAs;
        private System.Windows.Forms.ToolStripSeparator menuFileSepTopoExp;
        private System.Windows.Forms.ToolStripMenuItem menuFileProp;
        private System.Windows.Forms.ToolStripSeparator menuFileSepMru;
        private System.Windows.Forms.ToolStripMenuItem menuFileMru;
        private System.Windows.Forms.ToolStripSeparator menuFileSepCloseAll;
        private System.Windows.Forms.ToolStripMenuItem menuFileExit;
        private System.Windows.Forms.ToolStripMenuItem menuEdit;
        private System.Windows.Forms.ToolStripMenuItem menuEditCut;
        private System.Windows.Forms.ToolStripMenuItem menuEditCopy;
        private System.Windows.Forms.ToolStripMenuItem menuEditPaste;
        private System.Windows.Forms.ToolStripMenuItem menuEditDel;
        private System.Windows.Forms.ToolStripButton tbNew;
        protected System.Windows.Forms.ToolStripButton tbAx;
        protected UpDataGridViewBlankImageColumn cDO;
        protected System.Windows.Forms.DataGridViewTextBoxColumn cVar;
        protected System.Windows.Forms.DataGridViewComboBoxColumn cType;
        protected System.Windows.Forms.DataGridViewTextBoxColumn cNr;
        protected System.Windows.Forms.DataGridViewTextBoxColumn cName;
        protected System.Windows.Forms.DataGridViewComboBoxColumn cState;
        protected System.Windows.Forms.DataGridViewTextBoxColumn cDesc;
        protected UpDataGridViewDisableCheckBoxColumn cUsed;
        protected UpDataGridViewBlankImageColumn cAX;
        protected System.Windows.Forms.ToolStripSeparator tbSepAx;
        private System.Windows.Forms.ToolStripMenuItem menuHelp;
        private System.Windows.Forms.ToolStripMenuItem menuHelpContent;
        private System.Windows.Forms.ToolStripSeparator menuHelpSepInfo;
        private System.Windows.Forms.ToolStripMenuItem MenuHelpInfo;
        private System.Windows.Forms.ToolStripMenuItem menuExtra;
        private System.Windows.Forms.ToolStripMenuItem menuExtraOption;
    }
}
