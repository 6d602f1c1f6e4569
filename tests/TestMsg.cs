using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using UpControlLib;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UPTX.Tests
{
    /// <summary>Answers the message boxes from a queue and records every message shown.</summary>
    public class TestMsg : Msg
    {
        public readonly List<string> Shown = new List<string>();
        public readonly Queue<DialogResult> Answers = new Queue<DialogResult>();

        public TestMsg() : base(null) { }

        /// <summary>
        /// Every question is recorded before it is answered. Answers queued beyond the number of
        /// questions stay unused.
        /// </summary>
        DialogResult Answer(string msg, DialogResult fallback)
        {
            Shown.Add(msg);
            return Answers.Count > 0 ? Answers.Dequeue() : fallback;
        }

        /// <summary>
        /// Error and exception handlers return false after recording the text. For exceptions, the
        /// exception message is appended.
        /// </summary>
        public override bool ErrorHandler(string msg) { Shown.Add(msg); return false; }
        public override bool ExceptionHandler(string msg) { Shown.Add(msg); return false; }
        public override bool ExceptionExHandler(string msg, Exception exp) { Shown.Add(msg + " " + exp.Message); return false; }
        public override void InformationHandler(string msg) { Shown.Add(msg); }
        public override void WarningHandler(string msg) { Shown.Add(msg); }
        /// <summary>
        /// The fallbacks are OK, Yes and No, one for each dialog kind.
        /// </summary>
        public override DialogResult OkCancelHandler(string msg) { return Answer(msg, DialogResult.OK); }
        public override DialogResult QuestionHandler(string msg) { return Answer(msg, DialogResult.Yes); }
        public override DialogResult YesNoCancelHandler(string msg) { return Answer(msg, DialogResult.No); }

        /// <summary>Sets this message handler and a fresh temp folder as the program's globals.</summary>
        public static TestMsg Install()
        {
            var msg = new TestMsg();
            // A GUID in the folder name keeps each test's temp folder separate.
            string temp = Path.Combine(Path.GetTempPath(), "dovartest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(temp);
            UpStuff.GetGlobalMessageHandler = () => msg;
            UpStuff.GetGlobalTempDirectory = () => temp;
            return msg;
        }

        public static string TempFile(string ext, string content = null)
        {
            // Only the path is made. A file is written only when content is given, so the caller
            // can create it itself, as the .uvdx archive and the export do.
            string path = Path.Combine(Path.GetTempPath(), "dovartest_" + Guid.NewGuid().ToString("N") + ext);
            if (content != null) File.WriteAllText(path, content);
            return path;
        }
    }
}
