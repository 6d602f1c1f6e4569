/*
 * Exercises the grid's add, edit, delete, clipboard, move, sort and selection jobs on a GridForm.
 * GridForm builds a handler from the given names, marks it unchanged and records every message in
 * Msg. Click brings item states up to date from the grid before pressing, Type edits a cell
 * through its editing control, and SelectRows sets whole-row selection. Each test then checks the
 * handler's list, the changed flag, the grid's selection and the recorded messages.
 */
using System.Linq;
using System.Windows.Forms;
using UpControlLib;
using UPRes;
using UzLib.Uz;
using Xunit;

namespace UPTX.Tests
{
    /// <summary>The program's window with its grid, its menu items and a recording message handler.</summary>
    public class GridForm : TestForm
    {
        public TestMsg Msg;

        public static GridForm Open(params string[] names)
        {
            var handler = new DOVarHandler(UzEntryFactory.Instance);
            // Each name gets the DO name "DO " plus the name, e.g. alpha gives "DO alpha", which
            // G4 checks after pasting.
            foreach (string name in names) handler.AddVar(new DOVar(name) { DOType = DOTYPE.CU, DOName = "DO " + name });
            handler.ResetModified();
            var form = new GridForm { VarHandler = handler, Msg = TestMsg.Install() };
            form.Show();
            Application.DoEvents();
            form._msg = form.Msg;
            return form;
        }

        public DOVarHandler Handler => VarHandler;
        public string[] Names => VarHandler.VarLib.Vars.Select(v => v.Name).ToArray();

        /// <summary>Clicks a toolbar, context or Edit menu item once its state is brought up to date, as the idle timer does.</summary>
        public new void Click(string item)
        {
            // Focus and context_Opened set the items' enabled state from the grid's selection, as
            // opening the context menu does; PerformClick does nothing on a disabled item.
            Grid.Focus();
            context_Opened(null, null);
            this.Press(item);
        }

        /// <summary>Types a text into a cell and leaves it, as a user does.</summary>
        public void Type(int column, int row, string text)
        {
            Grid.CurrentCell = Grid[column, row];
            // BeginEdit(true) selects the cell's text so the new text replaces it; EndEdit commits
            // and runs the cell's validation, which is where G2's refusals happen.
            Grid.BeginEdit(true);
            Grid.EditingControl.Text = text;
            Grid.EndEdit();
        }

        public void SelectRows(params int[] rows)
        {
            Grid.ClearSelection();
            foreach (int row in rows) Grid.Rows[row].Selected = true;
        }
    }

    public class GridJobTests
    {
        [Fact]
        public void G1_AddSelectsNewRowWithFreeName()
        {
            using (var form = GridForm.Open("alpha"))
            {
                // The first add takes "dovar"; the second finds that name taken and gets
                // "dovar_1".
                form.Click("tbAdd");
                form.Click("contextAdd");
                Assert.Equal(new[] { "alpha", "dovar", "dovar_1" }, form.Names);
                Assert.Same(form.Handler.VarLib.Vars[2], form.Grid.SelectedRows.Cast<DataGridViewRow>().Single().Tag);
                Assert.Equal(2, form.Grid.CurrentCell.RowIndex);
            }
        }

        [Theory]
        [InlineData("")]
        [InlineData("BETA")]
        [InlineData("1abc")]
        public void G2_NameCellRefusesWithMessageAndShowsOldName(string typed)
        {
            using (var form = GridForm.Open("alpha", "beta"))
            {
                form.Type(1, 0, typed);
                // Empty text is too short, BETA clashes with beta despite its case, and 1abc is
                // refused as invalid, each with its own message.
                string expected = typed == "" ? StringsUPT.VerifyDOVarMin : typed == "BETA"
                    ? StringsUPT.DOVarExistsFormat(typed) : StringsUPT.VerifyDOVarInvalideInfoFormat(typed);
                Assert.Equal(expected, Assert.Single(form.Msg.Shown));
                Assert.Equal(new[] { "alpha", "beta" }, form.Names);
                // The cell goes back to the old name and the list stays unchanged.
                Assert.Equal("alpha", form.Grid[1, 0].Value);
                Assert.False(form.Handler.IsSubModified());
            }
        }

        [Fact]
        public void G2_CellsStoreValuesMarkChangedAndShowRuleBreaks()
        {
            using (var form = GridForm.Open("alpha"))
            {
                DOVar v = form.Handler.VarLib.Vars[0];
                form.Type(1, 0, "motor");
                // The type is set through Value, as the combo cell would set it.
                form.Grid[2, 0].Value = DOTYPE.STORE;
                form.Type(3, 0, "60");
                form.Type(4, 0, " Motor");
                form.Type(6, 0, "Antrieb");
                Assert.Equal(("motor", DOTYPE.STORE, (ushort?)60, " Motor", "Antrieb"), (v.Name, v.DOType, v.DONr, v.DOName, v.DODesc));
                Assert.True(form.Handler.IsSubModified());
                Assert.Empty(form.Msg.Shown);
                // Columns 3 and 4 carry an error text for the entered number and DO name while
                // name and type do not, and no message is shown.
                Assert.Equal(new[] { false, false, true, true }, new[] { 1, 2, 3, 4 }.Select(c => !string.IsNullOrEmpty(form.Grid[c, 0].ErrorText)).ToArray());
            }
        }

        [Theory]
        [InlineData(DOTYPE.CU, null, (ushort)1)]
        [InlineData(DOTYPE.STORE, (ushort)7, (ushort)1)]
        [InlineData(DOTYPE.CULINK, (ushort)1, null)]
        public void G2_TypeCellSetsNumber(DOTYPE type, ushort? before, ushort? expected)
        {
            using (var form = GridForm.Open("alpha"))
            {
                // NONE comes first, so the next assignment is a real type change.
                form.Grid[2, 0].Value = DOTYPE.NONE;
                form.Handler.VarLib.Vars[0].DONr = before;
                form.Grid[2, 0].Value = type;
                // CU without a number gets 1, STORE turns 7 into 1, and CULINK clears 1 to null;
                // column 3 shows the same value.
                Assert.Equal(expected, form.Handler.VarLib.Vars[0].DONr);
                Assert.Equal(expected, form.Grid[3, 0].Value);
            }
        }

        [Fact]
        public void G3_DeleteAndCutAskThenRemove()
        {
            using (var form = GridForm.Open("alpha", "beta", "gamma"))
            {
                form.SelectRows(1);
                // Only the first delete question is answered No, which keeps beta; the second
                // delete and the cut still ask, so three questions are recorded.
                form.Msg.Answers.Enqueue(DialogResult.No);
                form.Click("tbDel");
                form.Click("menuEditDel");
                Assert.Equal(new[] { "alpha", "gamma" }, form.Names);
                form.SelectRows(0);
                form.Click("menuEditCut");
                Assert.Equal(new[] { "gamma" }, form.Names);
                Assert.Equal(new[] { StringsUPT.DOVarDel, StringsUPT.DOVarDel, StringsUPT.DOVarCut }, form.Msg.Shown);
                // Cut leaves the rows on the clipboard in DOVar's own format.
                Assert.True(Clipboard.ContainsData(DOVar.Format.Name));
            }
        }

        [Fact]
        public void G4_PastedRowsGetFreeNamesAgainAndAgain()
        {
            using (var form = GridForm.Open("alpha", "beta"))
            {
                form.SelectRows(0);
                form.Click("menuEditCopy");
                form.Click("menuEditPaste");
                form.Click("contextPaste");
                // Each paste of the copied alpha finds the names taken and counts on, to alpha_1
                // and then alpha_2, keeping the DO name.
                Assert.Equal(new[] { "alpha", "beta", "alpha_1", "alpha_2" }, form.Names);
                Assert.Equal("DO alpha", form.Handler.VarLib.Vars[3].DOName);
                // Only the last pasted row ends up selected.
                Assert.Equal(3, form.Grid.SelectedRows.Cast<DataGridViewRow>().Single().Index);
            }
        }

        [Fact]
        public void G4_PastedTextFillsSelectedCellsAndAddsRows()
        {
            using (var form = GridForm.Open("alpha", "beta"))
            {
                form.Grid[2, 1].Value = DOTYPE.CULINK;
                form.Grid.ClearSelection();
                // A block of 2 by 3 cells: type, number and DO name of rows 0 and 1.
                foreach (int row in new[] { 0, 1 }) foreach (int col in new[] { 2, 3, 4 }) form.Grid[col, row].Selected = true;
                form.Click("contextCopy");
                form.Grid.ClearSelection();
                form.Grid[2, 1].Selected = true;
                // Pasting onto one cell fills from there: rows 1 and 2 get alpha's and beta's
                // cells, and row 2 is added with the default name dovar.
                form.Click("contextPaste");
                var vars = form.Handler.VarLib.Vars;
                Assert.Equal(new[] { "alpha", "beta", "dovar" }, form.Names);
                Assert.Equal(new[] { DOTYPE.CU, DOTYPE.CU, DOTYPE.CULINK }, vars.Select(v => v.DOType).ToArray());
                Assert.Equal(new[] { "DO alpha", "DO alpha", "DO beta" }, vars.Select(v => v.DOName));
                // The pasted block stays selected, 2 rows by 3 columns.
                Assert.Equal(6, form.Grid.SelectedCells.Count);
            }
        }

        [Fact]
        public void G5_RowsMoveSortAndSelectionChanges()
        {
            using (var form = GridForm.Open("aa", "bb", "cc", "dd"))
            {
                form.SelectRows(2, 3);
                // Rows cc and dd move up one place per press, giving aa,cc,dd,bb and then
                // cc,dd,aa,bb; the down press gives aa,cc,dd,bb.
                form.Click("tbUp");
                form.Click("contextUp");
                Assert.Equal(new[] { "cc", "dd", "aa", "bb" }, form.Names);
                form.Click("tbDown");
                Assert.Equal(new[] { "aa", "cc", "dd", "bb" }, form.Names);
                Assert.True(form.Handler.IsSubModified());

                form.Handler.ResetModified();
                // Sorting the grid reorders the handler's list too and marks it changed.
                form.Grid.Sort(form.Grid.Columns[1], System.ComponentModel.ListSortDirection.Descending);
                Assert.Equal(new[] { "dd", "cc", "bb", "aa" }, form.Names);
                Assert.True(form.Handler.IsSubModified());

                form.Click("contextSelAll");
                Assert.Equal(4, form.Grid.SelectedRows.Count);
                form.SelectRows(0);
                // Inverting from row 0 selects rows 1 to 3.
                form.Click("contextInvertSel");
                Assert.Equal(new[] { 1, 2, 3 }, form.Grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i));
                form.Grid.ClearSelection();
                form.Grid.CurrentCell = form.Grid[4, 1];
                form.Grid[4, 1].Selected = true;
                form.Click("contextEdit");
                Assert.True(form.Grid.IsCurrentCellInEditMode);
            }
        }
    }
}
