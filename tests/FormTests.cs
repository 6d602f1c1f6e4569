/*
 * Opens the program's window over a handler filled in code and checks that the grid shows one row
 * per variable in list order: the name in column 1, the DO name in column 4 and the variable
 * itself in the row's Tag.
 */
using System.Linq;
using System.Windows.Forms;
using UpControlLib;
using UzLib.Uz;
using Xunit;

namespace UPTX.Tests
{
    /// <summary>The form as the program starts it, with its grid open to the tests.</summary>
    public class TestForm : FormDOVar
    {
        public UpDataGridView Grid => dgVars;

        public static TestForm Open(DOVarHandler handler)
        {
            // Show followed by DoEvents lets the form finish loading before a test reads the grid.
            var form = new TestForm { VarHandler = handler };
            form.Show();
            Application.DoEvents();
            return form;
        }
    }

    public class FormTests
    {
        [Fact]
        public void Start_ShowsTheHandlersVariables()
        {
            var handler = new DOVarHandler(UzEntryFactory.Instance);
            handler.AddVar(new DOVar("alpha") { DOType = DOTYPE.CU, DOName = "Erster" });
            handler.AddVar(new DOVar("beta") { DOType = DOTYPE.NX, DOName = "Zweiter" });
            handler.ResetModified();
            using (var form = TestForm.Open(handler))
            {
                var rows = form.Grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).ToList();
                Assert.Equal(new object[] { "alpha", "beta" }, rows.Select(r => r.Cells[1].Value));
                Assert.Equal("Zweiter", rows[1].Cells[4].Value);
                Assert.Same(handler.VarLib.Vars[0], rows[0].Tag);
                form.Close();
            }
        }
    }
}
