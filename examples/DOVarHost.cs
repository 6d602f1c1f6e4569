// A host program that opens the editor as its dialog: DOVarHost.exe [list.uvd|list.uvdx [variable to select]]
// The optional file stands in for the host's own stored list; the variables are printed when the dialog closes.
using System;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using UpControlLib;
using UPTX;
using UzLib.Uz;

static class DOVarHost
{
    /// <summary>The least a host offers the editor: its dialogs are shown modally.</summary>
    class EditorService : IWindowsFormsEditorService
    {
        public DialogResult ShowDialog(Form dialog) { return dialog.ShowDialog(); }
        public void DropDownControl(Control control) { }
        public void CloseDropDown() { }
    }

    [STAThread]
    static void Main(string[] args)
    {
        Application.EnableVisualStyles();
        Control ui = new Control();
        ui.CreateControl(); // messages from the linked file's loader thread are shown on this thread
        Msg msg = new Msg(ui);
        IImageProvider images = new UPxImageProvider(null);
        ISciIdleProvider idle = new SciIdleProvider(null);
        string temp = Path.Combine(Path.GetTempPath(), "DOVarHost");
        UpStuff.GetGlobalMessageHandler = () => msg;
        UpStuff.GetGlobalImageProvider = () => images;
        UpStuff.GetGlobalIdleProvider = () => idle;
        UpStuff.GetGlobalTempDirectory = () => temp;

        DOVarHandler handler = new DOVarHandler(UzEntryFactory.Instance);
        if (args.Length > 0) handler.ImportUVD(Path.GetFullPath(args[0]));
        DOVar select = args.Length > 1 ? handler.VarLib.Vars.GetVarByVarName(args[1]) : null;

        new FormDOVar(new EditorService(), handler, select).Dispose();

        if (handler.IsRef) Console.WriteLine("link: " + handler.RefFileEntry.FullName);
        foreach (DOVar var in handler.VarLib.Vars)
            Console.WriteLine("{0}\t{1}\t{2}\t{3}", var.Name, var.DOType, var.DONr, var.DOName);
    }
}
