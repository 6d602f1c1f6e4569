/*
 * Opens FormDOVar the way a host program does, through a constructor that takes an editor service,
 * a handler and an optional variable to select. The tests cover linking, watching, locking,
 * importing, exporting and saving of variable files. The Service shows the form's dialog modeless
 * and returns OK at once, so the test keeps control. Each test instance installs its own TestMsg
 * and points the global idle provider at a fresh SciIdleProvider; Dispose unloads the handler's
 * link loader and disposes that provider. Linked files load and update asynchronously, so tests
 * wait with Until, which pumps messages, rather than asserting right away.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using UpControlLib;
using UPRes;
using UzLib.Uz;
using Xunit;

namespace UPTX.Tests
{
    /// <summary>The form as another program opens it (jobs H1 to H6), its dialog shown without blocking.</summary>
    public class HostForm : FormDOVar
    {
        class Service : IWindowsFormsEditorService
        {
            /// <summary>
            /// Shows the dialog instead of running it modally and pumps once, so a dialog request
            /// returns OK without blocking.
            /// </summary>
            public DialogResult ShowDialog(Form dialog) { dialog.Show(); Application.DoEvents(); return DialogResult.OK; }
            public void DropDownControl(Control control) { }
            public void CloseDropDown() { }
        }

        public HostForm(DOVarHandler handler, DOVar select = null) : base(new Service(), handler, select) { }
        public UpDataGridView Grid => dgVars;
        public string Path => txRef.Text;
        /// <summary>
        /// Read from the grid rather than the handler, skipping the new-row line, so tests wait
        /// until the display has caught up.
        /// </summary>
        public string[] Names => dgVars.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => (string)r.Cells[1].Value).ToArray();
        public string PathTip()
        {
            // Raises MouseEnter on the path box by reflection, then reads the text the form's
            // private tooltip holds for that box.
            typeof(Control).GetMethod("OnMouseEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(txRef, new object[] { EventArgs.Empty });
            return ((ToolTip)typeof(FormDOVar).GetField("toolTip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this)).GetToolTip(txRef);
        }
        /// <summary>
        /// H1 raises Activated before checking that the passed variable is the current row.
        /// </summary>
        public void RaiseActivated() => OnActivated(EventArgs.Empty);
        public void Press(string item) => Ui.Press(this, item);
        /// <summary>What Import does once its file dialog has given the file.</summary>
        public void Import(string file) => typeof(FormDOVar).GetMethod("openOrImport", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, new object[] { file });
    }

    public class HostJobTests : IDisposable
    {
        const string Head = "<?xml version=\"1.0\"?>\n<dovars version=\"4.7.0.0\">\n";
        readonly TestMsg msg = TestMsg.Install();
        readonly SciIdleProvider idle = new SciIdleProvider(null);
        readonly DOVarHandler handler = new DOVarHandler(UzEntryFactory.Instance);

        public HostJobTests()
        {
            // These static hooks are set for every test: no images, and idle work through this
            // instance's provider.
            UpStuff.GetGlobalImageProvider = () => null;
            UpStuff.GetGlobalIdleProvider = () => idle;
        }

        public void Dispose()
        {
            // Unload releases the linked file before the next test starts.
            handler.RefLoader.Unload();
            idle.Dispose();
        }

        static string Uvd(params string[] names) => TestMsg.TempFile(".uvd",
            Head + string.Concat(names.Select((n, i) => $"<dovar var=\"{n}\" type=\"2\" nr=\"{i + 2}\" name=\"{n}\"/>")) + "</dovars>");

        static void Until(Func<bool> done)
        {
            // Pumps messages every 20 ms until done holds or 10 seconds pass; the final assert
            // fails the test on a timeout.
            for (DateTime end = DateTime.Now.AddSeconds(10); !done() && DateTime.Now < end; Thread.Sleep(20)) Application.DoEvents();
            Assert.True(done());
        }

        [Fact]
        public void H1_EditsReachTheHostsHandler_AndRuleBreaksAskOnClose()
        {
            handler.ImportUVD(Uvd("alpha", "beta"));
            using (var form = new HostForm(handler, handler.VarLib.Vars[1]))
            {
                form.RaiseActivated();
                Assert.Equal(1, form.Grid.CurrentCell.RowIndex);
                // Grid edits go straight to the host's handler; the 26-character DO name on row 1
                // leaves a rule break.
                form.Grid.Rows[0].Cells[4].Value = "Neu";
                form.Grid.Rows[1].Cells[4].Value = new string('x', 26);
                Assert.Equal("Neu", handler.VarLib.Vars[0].DOName);
                // The first close asks about the rule breaks and Cancel keeps the form open; the
                // second close asks again and closes it, so two questions are recorded.
                msg.Answers.Enqueue(DialogResult.Cancel);
                form.Close();
                Assert.False(form.IsDisposed);
                form.Close();
                Assert.True(form.IsDisposed);
                Assert.Equal(new[] { StringsUPT.DOVarErrors, StringsUPT.DOVarErrors }, msg.Shown);
            }
        }

        /// <summary>
        /// With an empty list the file is imported without a question; with a filled list OK
        /// replaces own with imp and Cancel keeps own, after one question either way.
        /// </summary>
        [Theory]
        [InlineData(false, DialogResult.Cancel, "imp")]
        [InlineData(true, DialogResult.OK, "imp")]
        [InlineData(true, DialogResult.Cancel, "own")]
        public void H2_Import_AsksWhenTheListIsNotEmpty(bool filled, DialogResult answer, string shown)
        {
            if (filled) handler.AddVar(new DOVar("own") { DOType = DOTYPE.CU });
            using (var form = new HostForm(handler))
            {
                msg.Answers.Enqueue(answer);
                form.Import(Uvd("imp"));
                Until(() => form.Names.SequenceEqual(new[] { shown }));
                Assert.Equal(filled ? 1 : 0, msg.Shown.Count);
                form.Close();
            }
        }

        [Fact]
        public void H3_Link_ShowsTheFileReadOnly_FollowsItOnDisk_AndShowsNoAccessWhenGone()
        {
            string path = Uvd("l1", "l2");
            using (var form = new HostForm(handler))
            {
                handler.LinkUVD(path, false);
                Until(() => form.Names.SequenceEqual(new[] { "l1", "l2" }));
                // A linked file shows read-only, with its path in the box and in its tooltip.
                Assert.True(form.Grid.ReadOnly);
                Assert.Equal(path, form.Path);
                Assert.Equal(path, form.PathTip());
                File.Delete(path);
                // Deleting the file hides the grid; writing it again shows the grid with the new
                // content.
                Until(() => !form.Grid.Visible);
                File.WriteAllText(path, Head + "<dovar var=\"l3\" type=\"2\" nr=\"3\"/></dovars>");
                Until(() => form.Grid.Visible && form.Names.SequenceEqual(new[] { "l3" }));
                form.Close();
            }
        }

        [Fact]
        public void Watcher_SkipsARewriteOfSameSizeAndTime_RefreshReloadsIt()
        {
            string path = Uvd("l1");
            var time = new DateTime(2020, 1, 1, 12, 0, 0);
            // A fixed write time lets the rewrite below keep both size and time.
            File.SetLastWriteTime(path, time);
            using (var form = new HostForm(handler))
            {
                handler.LinkUVD(path, false);
                Until(() => form.Names.SequenceEqual(new[] { "l1" }));
                // Changing l1 to k1 keeps the length, and resetting the time leaves size and time
                // as they were, so the watcher reloads nothing over about 1.5 s of pumping.
                File.WriteAllText(path, File.ReadAllText(path).Replace("l1", "k1"));
                File.SetLastWriteTime(path, time);
                for (int i = 0; i < 75; i++) { Application.DoEvents(); Thread.Sleep(20); }
                Assert.Equal(new[] { "l1" }, form.Names);
                // Refresh reloads anyway and shows k1.
                form.Press("contextRefresh");
                Assert.Equal(new[] { "k1" }, form.Names);
                form.Close();
            }
        }

        [Fact]
        public void ARefusedFile_GetsTheMissingMarker_AndShowsNoAccess()
        {
            using (var form = new HostForm(handler))
            {
                // A control byte makes the loader refuse the file; its entry is then marked with
                // size 0 and the smallest time.
                handler.LinkUVD(TestMsg.TempFile(".uvd", Head + "\u0001</dovars>"), false);
                Until(() => !form.Grid.Visible);
                Assert.Equal(0, handler.RefFileEntry.USize);
                Assert.Equal(DateTime.MinValue, handler.RefFileEntry.LWrite);
                form.Close();
            }
        }

        [Theory]
        [InlineData("a\r\n\tb", true)]
        [InlineData("a\u0001b", false)]
        [InlineData("", true)]
        public void ValidateJobData_RefusesControlBytesFromTheStart(string text, bool ok)
        {
            var stream = new MemoryStream(Encoding.UTF8.GetBytes(text));
            // With the position at the end, validation still reads from the start: CR, LF and tab
            // pass, other control bytes fail, and empty text passes.
            stream.Position = stream.Length;
            Assert.Equal(ok, UVDRefLoader.ValidateJobData(stream));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Edit_LocksTheFile_OrFallsBackToReadOnlyWhenTheLockFails(bool heldElsewhere)
        {
            string path = Uvd("l1");
            // A reader that holds the file with read sharing only makes the edit lock fail, so the
            // link opens read-only; without it the lock leaves the file unwritable for others.
            using (heldElsewhere ? File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read) : null)
            {
                handler.LinkUVD(path, true);
                Until(() => handler.RefLoader.LoadingOk);
                Assert.Equal(!heldElsewhere, handler.EditMode);
                Assert.Equal("l1", handler.VarLib.Vars.Single().Name);
                if (!heldElsewhere) Assert.False(FileHandling.CanWriteFile(path));
            }
        }

        [Fact]
        public void Export_WhileLinked_WritesTheLinkedVariables()
        {
            handler.LinkUVD(Uvd("l1", "l2"), false);
            Until(() => handler.VarLib.Vars.Count == 2);
            string copy = TestMsg.TempFile(".uvdx");
            // Export writes the linked variables, which a fresh handler then imports back.
            Assert.True(handler.ExportUVD(copy));
            var other = new DOVarHandler(UzEntryFactory.Instance);
            Assert.True(other.ImportUVD(copy));
            Assert.Equal(new[] { "l1", "l2" }, other.VarLib.Vars.Select(v => v.Name));
        }

        [Fact]
        public void Show_AfterTheFolderOfAnotherLinkIsGone_EndsWithoutError()
        {
            handler.LinkUVD(Uvd("l1"), false);
            Until(() => handler.VarLib.Vars.Count == 1);
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dovartest_" + Guid.NewGuid().ToString("N"))).FullName;
            var other = new DOVarHandler(UzEntryFactory.Instance);
            other.LinkUVD(Uvd("o1"), false);
            Until(() => other.VarLib.Vars.Count == 1);
            other.RefLoader.Unload(); // the shared watcher is off now
            int aborted = 0, ended = 0;
            other.NotifyUpdateUI += delegate { aborted++; };
            // Linking a missing file in an existing folder ends in an update notification, which
            // is counted as aborted.
            other.LinkUVD(Path.Combine(dir, "gone.uvd"), false);
            Until(() => aborted > 0);
            Directory.Delete(dir);
            handler.NotifyUpdateUI += delegate { ended++; };
            // Reloading the first link after the folder is deleted must end with two
            // notifications, a successful load and no message; the short sleep gives late work
            // time to show up.
            handler.RefLoader.BeginLoad(handler.RefFileEntry, false);
            Until(() => ended >= 2 && handler.RefLoader.LoadingOk);
            Thread.Sleep(200);
            other.RefLoader.Unload();
            Assert.Empty(msg.Shown);
        }

        [Fact]
        public void Save_BeforeAnyLoad_WritesTheLinkedFile()
        {
            string path = Uvd("l1");
            // The entry and edit mode are set by hand without LinkUVD, so Save runs before
            // anything was loaded and writes the handler's own variables.
            handler.RefFileEntry = UzEntryFactory.Instance.CreateFileEntry(path) as FileEntry;
            handler.RefLoader.EditMode = true;
            handler.AddVar(new DOVar("s1") { DOType = DOTYPE.CU });
            Assert.True(handler.RefLoader.Save());
            Assert.Contains("\"s1\"", File.ReadAllText(path));
        }

        [Fact]
        public void H4_RemoveLink_GivesTheHostsOwnListBack()
        {
            using (var form = new HostForm(handler))
            {
                handler.LinkUVD(Uvd("l1"), false);
                Until(() => form.Names.SequenceEqual(new[] { "l1" }));
                // Removing the link makes the grid editable again and shows the host's own list,
                // empty here.
                form.Press("tbRemLink");
                Until(() => !form.Grid.ReadOnly);
                Assert.False(handler.IsRef);
                Assert.Empty(form.Names);
                form.Close();
            }
        }

        [Fact]
        public void H5_ChangedLink_ShowsTheNewFile()
        {
            // A second handler writes an .uvdx file holding z1 for the link to switch to.
            string uvdx = TestMsg.TempFile(".uvdx");
            var other = new DOVarHandler(UzEntryFactory.Instance);
            other.AddVar(new DOVar("z1") { DOType = DOTYPE.CU });
            Assert.True(other.ExportUVD(uvdx));
            string path = Uvd("l1");
            using (var form = new HostForm(handler))
            {
                handler.LinkUVD(path, false);
                Until(() => form.Names.SequenceEqual(new[] { "l1" }));
                // What the path dialogs call on OK, then the form's own step.
                ((ILorvaraPathReferenceObject)handler).ReplacePath(path, uvdx);
                // Marking the loader changed makes the form reload, now from the .uvdx path.
                handler.RefLoader.SetModified();
                Until(() => form.Names.SequenceEqual(new[] { "z1" }));
                Assert.Equal(uvdx, form.Path);
                form.Close();
            }
        }

        [Fact]
        public void H6_EditSaveAndClose_TheLinkedFile()
        {
            string path = Uvd("l1");
            using (var form = new HostForm(handler))
            {
                handler.LinkUVD(path, false);
                Until(() => form.Names.Length == 1);
                // Edit unlocks the grid; Yes to the save question writes the new DO name into the
                // file.
                form.Press("contextExtJob_Edit");
                Until(() => !form.Grid.ReadOnly);
                form.Grid.Rows[0].Cells[4].Value = "Gespeichert";
                msg.Answers.Enqueue(DialogResult.Yes);
                form.Press("contextExtJob_Save");
                Assert.Contains("Gespeichert", File.ReadAllText(path));
                form.Grid.Rows[0].Cells[4].Value = "Verworfen";
                // No on close discards Verworfen, the grid turns read-only with the saved name,
                // and the file is writable again.
                msg.Answers.Enqueue(DialogResult.No);
                form.Press("contextExtJob_Close");
                Until(() => form.Grid.ReadOnly && "Gespeichert".Equals(form.Grid.Rows[0].Cells[4].Value));
                Assert.Equal(2, msg.Shown.Count);
                Assert.True(FileHandling.CanWriteFile(path));
                form.Close();
            }
        }
    }
}
