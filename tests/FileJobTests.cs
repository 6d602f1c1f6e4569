/*
 * Drives the main window's File, Extra and Help jobs as a user would, and checks what reaches the
 * handler, the disk, the settings and the registry. The Ui extensions reach the form's private
 * fields and handlers by reflection, click items, and pump the message loop so each click's work
 * is done before an assertion runs. Each test gets a fresh fixture: the open-recent list is
 * emptied, a TestForm opens over the fixture's own handler, and the form's message handler becomes
 * a TestMsg whose queue answers questions and which records every shown message.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using UpControlLib;
using UpControlLib.Helper_Classes;
using UzLib.Uz;
using Xunit;

namespace UPTX.Tests
{
    static class Ui
    {
        /// <summary>
        /// Looks the field up on FormDOVar itself, so only fields declared there are found; an
        /// unknown name throws because GetField returns null.
        /// </summary>
        public static T Item<T>(this FormDOVar form, string name) where T : class
        {
            return typeof(FormDOVar).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form) as T;
        }

        public static void Press(this FormDOVar form, string menuItem)
        {
            var item = form.Item<object>(menuItem);
            // Toolbar and menu entries are ToolStripItems, while others such as pbClose are
            // Buttons; any other field type throws on the cast. DoEvents lets messages the click
            // posted run before the caller asserts.
            if (item is ToolStripItem tsi) tsi.PerformClick(); else ((Button)item).PerformClick();
            Application.DoEvents();
        }

        /// <summary>Lets the form's own message handler be answered by the test.</summary>
        public static TestMsg UseTestMsg(this FormDOVar form)
        {
            var msg = TestMsg.Install();
            // Writes the private _msg field, so from now on the form's questions and notices go to
            // the returned TestMsg.
            typeof(FormDOVar).GetField("_msg", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, msg);
            return msg;
        }

        /// <summary>Runs <paramref name="act"/> on the next modal window that opens, then closes it.</summary>
        public static void OnDialog(Action<Form> act)
        {
            // A Windows Forms timer ticks on the UI thread, even inside the modal loop that blocks
            // the caller's click, so it must be started before the click; it checks every 50 ms
            // for an open modal form.
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (dialog == null) return;
                // Disposing before act stops further ticks, so act runs once even when it pumps
                // messages itself.
                timer.Dispose();
                act(dialog);
                dialog.Close();
            };
            timer.Start();
        }

        public static T[] All<T>(this Control parent) where T : Control
        {
            // Depth first, each control before its children, with the parent itself left out;
            // callers pick by index in this order, as P6 does with boxes[0] and boxes[1].
            return parent.Controls.Cast<Control>().SelectMany(c => (c is T t ? new[] { t } : new T[0]).Concat(All<T>(c))).ToArray();
        }
    }

    public class FileJobTests : IDisposable
    {
        const string Uvd = "<?xml version=\"1.0\"?>\n<dovars version=\"4.7.0.0\"><dovar var=\"alpha\" type=\"1\" nr=\"1\" name=\"Eins\"/><dovar var=\"beta\" type=\"2\" nr=\"4\"/></dovars>";
        readonly TestForm _form;
        readonly TestMsg _msg;
        readonly DOVarHandler _handler = new DOVarHandler(UzEntryFactory.Instance);

        public FileJobTests()
        {
            // Settings are shared between tests, so the list is emptied; P3's MruOpen[0] and P5's
            // count of two then see only their own entries.
            Properties.Settings.Default.MruOpen.Clear();
            _form = TestForm.Open(_handler);
            _msg = _form.UseTestMsg();
        }

        public void Dispose()
        {
            // Clears the changed state first, so closing the form meets no unsaved changes to ask
            // about.
            _handler.ResetModified();
            _form.Close();
            _form.Dispose();
        }

        string[] Names => _handler.VarLib.Vars.Select(v => v.Name).ToArray();

        /// <summary>
        /// Opens a file without a file dialog: the recent-files handler gets a menu item as its
        /// sender, with the path in the item's Tag.
        /// </summary>
        void OpenRecent(string path)
        {
            var item = new ToolStripMenuItem { Tag = path };
            typeof(FormDOVar).GetMethod("menuFileMruOpen_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_form, new object[] { item, EventArgs.Empty });
        }

        void Idle()
        {
            // Runs one idle pass by hand, which brings item enabled states and the window title up
            // to date for P4.
            typeof(FormDOVar).GetMethod("IdleProvider_Idle", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_form, new object[] { null, EventArgs.Empty });
        }

        [Fact]
        public void P2_New_AsksToSaveAChangedList()
        {
            string path = TestMsg.TempFile(".uvd", Uvd);
            OpenRecent(path);
            _handler.VarLib.Comment = "geändert";
            // Cancel to the save question keeps both loaded variables.
            _msg.Answers.Enqueue(DialogResult.Cancel);
            _form.Press("menuFileNew");
            Assert.Equal(2, Names.Length);
            // Yes writes the changed list back to the opened file before clearing it, so the file
            // now holds appVersion, which the text it was opened from lacks.
            _msg.Answers.Enqueue(DialogResult.Yes);
            _form.Press("tbNew");
            Assert.Empty(Names);
            Assert.Contains("appVersion", File.ReadAllText(path));

            _handler.AddVar(new DOVar("gamma"));
            // No clears without writing, so gamma never reaches the file.
            _msg.Answers.Enqueue(DialogResult.No);
            _form.Press("menuFileNew");
            Assert.Empty(Names);
            Assert.DoesNotContain("gamma", File.ReadAllText(path));
        }

        [Fact]
        public void P3_Open_ConvertsOlderFilesLocksAndRemembers()
        {
            string path = TestMsg.TempFile(".uvd", Uvd.Replace("4.7.0.0", "4.5.0.0"));
            OpenRecent(path);
            Assert.Equal(new[] { "alpha", "beta" }, Names);
            // Opening the older file shows exactly one message, and its path becomes the first
            // recent entry.
            Assert.Single(_msg.Shown);
            Assert.Equal(path, Properties.Settings.Default.MruOpen[0]);
            // Opening the file for reading and writing throws while the form holds it, even with
            // full sharing requested.
            Assert.Throws<IOException>(() => File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite).Dispose());

            string empty = TestMsg.TempFile(".uvd", "<dovars version=\"4.7.0.0\"/>");
            OpenRecent(empty);
            Assert.Contains(_msg.Shown, m => m.Contains(empty));
        }

        [Fact]
        public void P4_Save_EnabledOnlyWhenChangedAndWritesUvdx()
        {
            string path = TestMsg.TempFile(".uvdx");
            _handler.AddVar(new DOVar("alpha") { DOType = DOTYPE.NX, DOName = "Eins" });
            // Exported and then marked unchanged, so the opened file starts with Save disabled.
            _handler.VarLib.ExportFile(path);
            _handler.ResetModified();
            OpenRecent(path);
            Idle();
            Assert.False(_form.Item<ToolStripItem>("menuFileSave").Enabled);
            Assert.StartsWith(Path.GetFileName(path) + " - ", _form.Text);

            _handler.AddVar(new DOVar("beta") { DOType = DOTYPE.CU });
            Idle();
            Assert.True(_form.Item<ToolStripItem>("tbSave").Enabled);
            // After a change the title gains a star before " - ", e.g. "x.uvdx* - ..." instead of
            // "x.uvdx - ...".
            Assert.StartsWith(Path.GetFileName(path) + "* - ", _form.Text);
            _form.Press("menuFileSave");
            // Saving clears the changed flags of both the list and its items.
            Assert.False(_handler.Modified || _handler.IsSubModified());

            var copy = new DOVarHandler(UzEntryFactory.Instance);
            Assert.True(copy.ImportUVD(path));
            Assert.Equal(new[] { "alpha", "beta" }, copy.VarLib.Vars.Select(v => v.Name));
        }

        /// <summary>
        /// For both extensions the write is refused, the file keeps its "alt" content, and one
        /// message names the path.
        /// </summary>
        [Theory]
        [InlineData(".uvd")]
        [InlineData(".uvdx")]
        public void P4_Save_RefusesAReadOnlyFileWithAWarning(string ext)
        {
            string path = TestMsg.TempFile(ext, "alt");
            File.SetAttributes(path, FileAttributes.ReadOnly);
            _handler.AddVar(new DOVar("alpha"));
            Assert.False(_handler.ExportUVD(path));
            Assert.Equal("alt", File.ReadAllText(path));
            Assert.Contains(path, Assert.Single(_msg.Shown));
        }

        [Fact]
        public void P5_RecentFiles_ReopenOrForgetAGoneFile()
        {
            string path = TestMsg.TempFile(".uvd", Uvd);
            string gone = TestMsg.TempFile(".uvd");
            // MruAdd puts the newest path first, so path ends up at index 0 of the menu and gone
            // at index 1.
            UMru.MruAdd(Properties.Settings.Default, Properties.Settings.Default.MruOpen, gone);
            UMru.MruAdd(Properties.Settings.Default, Properties.Settings.Default.MruOpen, path);
            var mru = _form.Item<ToolStripMenuItem>("menuFileMru");
            var menuFile = _form.Item<ToolStripMenuItem>("menuFile");
            // Opening the File menu and pumping messages lets it build its recent-files submenu
            // before the items are clicked.
            menuFile.ShowDropDown();
            Application.DoEvents();
            menuFile.HideDropDown();
            Assert.Equal(2, mru.DropDownItems.Count);
            mru.DropDownItems[0].PerformClick();
            Assert.Equal(new[] { "alpha", "beta" }, Names);

            // Yes to the question about the gone file drops it from the list; Reload then shows
            // the change was saved to the settings store.
            _msg.Answers.Enqueue(DialogResult.Yes);
            mru.DropDownItems[1].PerformClick();
            Assert.Equal(new[] { path }, Properties.Settings.Default.MruOpen.Cast<string>());
            Properties.Settings.Default.Reload();
            Assert.Equal(new[] { path }, Properties.Settings.Default.MruOpen.Cast<string>());
        }

        [Fact]
        public void P6_Properties_ChangeCommentAndVersion()
        {
            // Set up before Press, since Press blocks in the dialog's modal loop until OnDialog
            // closes it.
            Ui.OnDialog(dialog =>
            {
                var boxes = dialog.All<TextBox>().Where(t => !t.ReadOnly).ToArray();
                boxes[0].Text = "Kommentar";
                boxes[1].Text = "2.1";
                ((Button)dialog.AcceptButton).PerformClick();
            });
            _form.Press("menuFileProp");
            Assert.Equal("Kommentar", _handler.VarLib.Comment);
            Assert.Equal("2.1", _handler.VarLib.UserVersion);
            Assert.True(_handler.IsSubModified() || _handler.VarLib.Modified);
        }

        [Fact]
        public void P7_Options_SetsTheLanguageForTheNextStart()
        {
            // The user's Language key is read first and put back in finally, with de-DE when none
            // was set.
            string before = UpRegistry.GetUserKey("Language");
            try
            {
                Ui.OnDialog(dialog =>
                {
                    dialog.All<ComboBox>()[0].SelectedItem = "en-US";
                    ((Button)dialog.AcceptButton).PerformClick();
                });
                _form.Press("menuExtraOption");
                Assert.Equal("en-US", UpRegistry.GetUserKey("Language"));
            }
            finally
            {
                UpRegistry.SetUserKey("Language", before ?? "de-DE");
            }
        }

        [Theory]
        [InlineData("menuHelpContent", "Topo")]
        [InlineData("MenuHelpInfo", "Version")]
        public void P8_Help_ShowsItsBox(string item, string expected)
        {
            string shown = null;
            // Collects the title, every control's text and, where the box has it, the private
            // msgbox_text field.
            Ui.OnDialog(dialog => shown = dialog.Text + dialog.All<Control>().Aggregate("", (s, c) => s + c.Text) + ReadMessage(dialog));
            _form.Press(item);
            Assert.Contains(expected, shown);
        }

        static string ReadMessage(Form box)
        {
            var field = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return field?.GetValue(box) as string;
        }

        [Fact]
        public void P9_Exit_AsksToSaveAndSavesTheSettings()
        {
            _handler.AddVar(new DOVar("alpha"));
            _msg.Answers.Enqueue(DialogResult.Cancel);
            _form.Press("menuFileExit");
            Assert.True(_form.Visible);

            // A setting changed now must survive Reload, which shows that closing saved the
            // settings.
            Properties.Settings.Default.DirectoryForUvdFiles = "/tmp/p9";
            _msg.Answers.Enqueue(DialogResult.No);
            _form.Press("pbClose");
            Assert.False(_form.Visible);
            Properties.Settings.Default.Reload();
            Assert.Equal("/tmp/p9", Properties.Settings.Default.DirectoryForUvdFiles);
        }
    }
}
