// Stand-in for the maker's library UpControlLib, which cannot be had: the grid that shows row adapters.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace UpControlLib
{
    public class UpDataGridView : DataGridView
    {
        private bool _filling;

        public bool AllowSearch { get; set; }

        /// <summary>Shows one row per adapter in list order, reusing the rows the grid already has.</summary>
        public void UpdateRows(List<IDataGridViewRowAdapter> adapters)
        {
            // Selected rows and the current cell stay with their adapters when these change places (Up,
            // Down); the rows are selected again in their old order, as SelectedRows lists the last one first.
            List<DataGridViewRow> selected = SelectedRows.Cast<DataGridViewRow>().ToList();
            List<object> tags = selected.Select(r => r.Tag).Reverse().ToList();
            bool moved = selected.Any(r => r.Tag is IDataGridViewRowAdapter a && adapters.Contains(a) && adapters.IndexOf(a) != r.Index);
            object currentTag = CurrentCell?.OwningRow.Tag;
            int currentColumn = CurrentCell?.ColumnIndex ?? 0;
            fill(() =>
            {
                int dataRows = Rows.Count - (NewRowIndex >= 0 ? 1 : 0);
                for (int i = dataRows - 1; i >= adapters.Count; i--)
                {
                    Rows.RemoveAt(i);
                }
                if (adapters.Count > dataRows)
                {
                    Rows.Add(adapters.Count - dataRows);
                }
                for (int i = 0; i < adapters.Count; i++)
                {
                    DataGridViewRow row = Rows[i];
                    row.Tag = adapters[i];
                    fillRow(row, adapters[i]);
                }
            });
            if (!moved) return;
            int current = adapters.IndexOf(currentTag as IDataGridViewRowAdapter);
            if (current >= 0) CurrentCell = this[currentColumn, current];
            ClearSelection();
            foreach (object tag in tags)
            {
                int i = adapters.IndexOf(tag as IDataGridViewRowAdapter);
                if (i >= 0) Rows[i].Selected = true;
            }
        }

        public void UpdateRows()
        {
            fill(() =>
            {
                for (int i = 0; i < Rows.Count; i++)
                {
                    DataGridViewRow row = Rows[i];
                    if (row.Tag is IDataGridViewRowAdapter adapter) fillRow(row, adapter);
                }
            });
        }

        public void UpdateRow(DataGridViewRow row)
        {
            if (row.Tag is IDataGridViewRowAdapter adapter) fill(() => fillRow(row, adapter));
        }

        // The form treats CellValueChanged as a user's edit, so filling must not raise it.
        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            if (!_filling) base.OnCellValueChanged(e);
        }

        private void fill(Action action)
        {
            bool outer = !_filling;
            _filling = true;
            try
            {
                action();
            }
            finally
            {
                if (outer) _filling = false;
            }
            if (outer)
            {
                // The skipped base OnCellValueChanged would have repainted and resized.
                foreach (DataGridViewColumn col in Columns)
                {
                    DataGridViewAutoSizeColumnMode mode = col.InheritedAutoSizeMode;
                    if (col.Visible && mode != DataGridViewAutoSizeColumnMode.None && mode != DataGridViewAutoSizeColumnMode.Fill
                        && mode != DataGridViewAutoSizeColumnMode.NotSet)
                        AutoResizeColumn(col.Index, mode);
                }
                Invalidate();
            }
        }

        private void fillRow(DataGridViewRow row, IDataGridViewRowAdapter a)
        {
            if (row.Visible != a.RowVisible) row.Visible = a.RowVisible;
            row.DefaultCellStyle = a.RowDefaultCellStyle;
            row.HeaderCell.Value = a.RowHeaderText;
            row.ErrorText = a.RowErrorText;
            if (a.RowDividerHeight.HasValue) row.DividerHeight = a.RowDividerHeight.Value;
            // A read-only grid or row must not be touched: making one cell writable there would
            // make the whole grid or row writable.
            if (!ReadOnly && row.ReadOnly != a.RowReadOnlyState) row.ReadOnly = a.RowReadOnlyState;

            object[] values = a.CellObjects;
            DataGridViewCellStyle[] styles = a.CellStyles;
            bool[] readOnly = a.CellReadOnlyStates;
            object[][] items = a.ComboCellsItems;
            string[] errors = a.CellErrorTexts;
            object[] tags = a.CellTags;
            DataGridViewComboBoxDisplayStyle[] display = a.ComboCellsDisplayStyle;
            for (int i = 0; i < row.Cells.Count; i++)
            {
                DataGridViewCell cell = row.Cells[i];
                cell.Style = styles != null && i < styles.Length ? styles[i] : null;
                if (tags != null && i < tags.Length) cell.Tag = tags[i];
                if (errors != null && i < errors.Length) cell.ErrorText = errors[i];
                if (!ReadOnly && !row.ReadOnly && readOnly != null && i < readOnly.Length && cell.ReadOnly != readOnly[i]
                    && (readOnly[i] || !cell.OwningColumn.ReadOnly))
                    cell.ReadOnly = readOnly[i];
                if (cell is DataGridViewComboBoxCell combo)
                {
                    if (items != null && i < items.Length && items[i] != null && !sameItems(combo.Items, items[i]))
                    {
                        combo.Items.Clear();
                        combo.Items.AddRange(items[i]);
                    }
                    if (display != null && i < display.Length) combo.DisplayStyle = display[i];
                }
                if (values != null && i < values.Length && !Equals(cell.Value, values[i])) cell.Value = values[i];
            }
        }

        private static bool sameItems(DataGridViewComboBoxCell.ObjectCollection have, object[] want)
        {
            if (have.Count != want.Length) return false;
            for (int i = 0; i < want.Length; i++)
            {
                if (!Equals(have[i], want[i])) return false;
            }
            return true;
        }
    }
}
