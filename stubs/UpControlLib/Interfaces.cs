// Stand-in for the maker's library UpControlLib, which cannot be had: the interfaces its callers implement.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace UpControlLib
{
    [Flags]
    public enum VIEW_ITEM_SHAPE_MASKS
    {
        None = 0
    }

    /// <summary>One grid row: the cells' values, styles and states, in column order.</summary>
    public interface IDataGridViewRowAdapter
    {
        VIEW_ITEM_SHAPE_MASKS SHAPE { get; set; }
        Type[] CellTypes { get; }
        object[] CellObjects { get; }
        object[] CellTags { get; }
        DataGridViewCellStyle[] CellStyles { get; }
        DataGridViewCellStyle RowDefaultCellStyle { get; }
        bool RowReadOnlyState { get; }
        bool[] CellReadOnlyStates { get; }
        bool RowVisible { get; set; }
        string RowHeaderText { get; }
        object[][] ComboCellsItems { get; }
        string RowErrorText { get; }
        int? RowDividerHeight { get; }
        string[] CellErrorTexts { get; }
        DataGridViewComboBoxDisplayStyle[] ComboCellsDisplayStyle { get; }
    }

    public interface IListViewItemAdapter
    {
    }

    public interface ITreeNodeItemAdapter
    {
        VIEW_ITEM_SHAPE_MASKS SHAPE { get; set; }
        string NodeText { get; }
        string NodeToolTip { get; }
        string GetImageKey();
        string GetSelectedImageKey();
        Color ForeColor { get; }
        Color BackColor { get; }
        bool NodeVisible { get; set; }
        FontStyle FontStyle { get; }
        List<ITreeNodeItemAdapter> ITreeNodeItemAdapters { get; }
        List<IListViewItemAdapter> IListViewItemAdapters { get; }
    }

    /// <summary>An object that refers to a file by path.</summary>
    public interface ILorvaraPathReferenceObject
    {
        bool ReadOnly { get; }
        string FullName { get; }
        string RelPath { get; set; }
        string RelPathFixed { get; }
        string AbsPathParent { get; }
        string AbsPathParentBefore { get; }
        bool ReplacePath(string search, string replace);
        List<ILorvaraPathReferenceObject> LorvaraPathReferenceObjects { get; }
        void AddChild(ILorvaraPathReferenceObject o);
        bool IsFile { get; }
        bool IsDir { get; }
        bool Process(Action<ILorvaraPathReferenceObject> action, bool recursive);
    }

    /// <summary>Who changed a file, when, from where, and the user's comment and version.</summary>
    public interface ILorvaraRevisionInfo
    {
        string ErrorMsg { get; set; }
        string Comment { get; set; }
        string Who { get; set; }
        string When { get; set; }
        string UserVersion { get; set; }
        string SourcePath { get; set; }
    }

    public interface IContextEdit
    {
        bool CanCut { get; }
        void Cut();
        bool CanCopy { get; }
        void Copy();
        bool CanPaste { get; }
        void Paste();
        bool CanDelete { get; }
        void Delete();
        bool CanDirUp { get; }
        void DirUp();
    }

    public interface IImageProvider
    {
    }

    public interface ISciIdleProvider
    {
        event EventHandler Idle;
    }
}
