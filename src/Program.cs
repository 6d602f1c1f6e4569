/*
 * Runs the editor as a standalone Windows Forms application: it gives the main form a fresh
 * variable handler, and the command line is evaluated only after the form has first been shown.
 */
using System;
using System.Windows.Forms;
using UzLib.Uz;

namespace UPTX
{
    static class Program
    {
        /// <summary>Start als eigenes Programm: DOVarEditor.exe [Datei]</summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            FormDOVar form = new FormDOVar() { VarHandler = new DOVarHandler(UzEntryFactory.Instance) };
            form.Shown += delegate { form.EvaluationCommandLine(); };
            Application.Run(form);
        }
    }
}
