/*
 * Unit tests for the variable model: the rule checks of a single variable, name generation,
 * type-to-number coupling, sorting, type conversion in XML, and import and export through the
 * handler and its library. Each import or export test first calls TestMsg.Install, so messages go
 * into a list and questions are answered from a queue instead of showing dialogs. Tests that build
 * a DOVar go through Var, which sets the type before the number because setting the type can
 * change the number.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using UPVerify;
using UzLib.Uz;
using Xunit;

namespace UPTX.Tests
{
    public class ModelTests
    {
        const string Head = "<?xml version=\"1.0\"?>\n<dovars version=\"4.7.0.0\">\n";

        /// <summary>
        /// DOType is set first because assigning a type can replace DONr. Setting DONr afterwards
        /// keeps the number the caller passed.
        /// </summary>
        static DOVar Var(string name, DOTYPE type, ushort? nr, string doname)
        {
            var v = new DOVar(name) { DOType = type };
            v.DONr = nr;
            v.DOName = doname;
            return v;
        }

        /// <summary>
        /// Each row breaks exactly one rule, and Assert.Single checks that no other finding
        /// appears. For example, the 26-character DOName exceeds the limit, and a leading space is
        /// only a warning.
        /// </summary>
        [Theory]
        [InlineData(null, DOTYPE.CU, (ushort)1, "ok", VERIFY_CODE.V2_DOVAR_NAME, VERIFY_LEVEL.ERROR)]
        [InlineData("1abc", DOTYPE.CU, (ushort)1, "ok", VERIFY_CODE.V2_DOVAR_NAME, VERIFY_LEVEL.ERROR)]
        [InlineData("abc", DOTYPE.CU, (ushort)1, "12345678901234567890123456", VERIFY_CODE.V2_DOVAR_DONAME_LIMIT, VERIFY_LEVEL.ERROR)]
        [InlineData("abc", DOTYPE.CU, (ushort)1, " ok", VERIFY_CODE.V2_DOVAR_DONAME_SPACE, VERIFY_LEVEL.WARNING)]
        [InlineData("abc", DOTYPE.NONE, (ushort)1, "ok", VERIFY_CODE.V2_DOVAR_DOTYPE_MISSING_VALUE, VERIFY_LEVEL.ERROR)]
        [InlineData("abc", DOTYPE.NCU, (ushort)55, "ok", VERIFY_CODE.V2_DOVAR_DONR_LIMIT_RANGE, VERIFY_LEVEL.ERROR)]
        public void Verify_ReportsEachRuleBreak(string name, DOTYPE type, ushort nr, string doname, VERIFY_CODE code, VERIFY_LEVEL level)
        {
            var result = Var(name, type, nr, doname).Verify();
            Assert.Equal(code, Assert.Single(result).Code);
            Assert.Equal(level, result[0].Level);
        }

        /// <summary>
        /// NCU with 62 passes and NCU with 60 gives one finding. CULINK with 60 passes, so the
        /// number range does not apply to CULINK.
        /// </summary>
        [Fact]
        public void Verify_AcceptsValidNumbersAndCulinkOutOfRange()
        {
            Assert.Empty(Var("abc", DOTYPE.NCU, 62, "ok").Verify());
            Assert.Empty(Var("abc", DOTYPE.CULINK, 60, "ok").Verify());
            Assert.Single(Var("abc", DOTYPE.NCU, 60, "ok").Verify());
        }

        /// <summary>
        /// The rows check these rules: at least two characters, a letter or underscore first, no
        /// hyphen, and at most 25 characters, since the 25-letter name passes and the 26-letter one
        /// fails.
        /// </summary>
        [Theory]
        [InlineData("A1", true)]
        [InlineData("_x", true)]
        [InlineData("A", false)]
        [InlineData("1A", false)]
        [InlineData("a-b", false)]
        [InlineData("abcdefghijklmnopqrstuvwxy", true)]
        [InlineData("abcdefghijklmnopqrstuvwxyz", false)]
        public void IsValideVarName_FollowsPattern(string name, bool valid)
        {
            Assert.Equal(valid, DOVar.IsValideVarName(name));
        }

        /// <summary>
        /// Changing to STORE replaces 7 with 1, and changing to CULINK clears the number. Assigning
        /// CULINK again while it is already CULINK keeps 5.
        /// </summary>
        [Fact]
        public void DOType_SetsNumberByType()
        {
            var v = new DOVar("a1") { DONr = 7 };
            v.DOType = DOTYPE.STORE;
            Assert.Equal((ushort?)1, v.DONr);
            v.DOType = DOTYPE.CULINK;
            Assert.Null(v.DONr);
            v.DONr = 5;
            v.DOType = DOTYPE.CULINK;
            Assert.Equal((ushort?)5, v.DONr);
        }

        /// <summary>
        /// The expected names show how a name is chosen: "dovar" by default, the number as "_DO7",
        /// spaces in DOName turned to underscores, and "dovar_" put before a name that starts with
        /// a digit.
        /// </summary>
        [Fact]
        public void GenerateVarName_GivesFreeNamesAndCutsTo24()
        {
            var handler = new DOVarHandler(UzEntryFactory.Instance);
            var lib = handler.VarLib;
            Assert.Equal("dovar", lib.GenerateVarName(new DOVar()));
            // Two unnamed variables get "dovar" and then "dovar_1", so AddVar gives free names.
            handler.AddVar(new DOVar());
            handler.AddVar(new DOVar());
            Assert.Equal(new[] { "dovar", "dovar_1" }, lib.Vars.Select(v => v.Name));
            Assert.Equal("dovar_2", lib.GenerateVarName(new DOVar()));
            Assert.Equal("dovar_DO7", lib.GenerateVarName(new DOVar(null, 7, null, null)));
            Assert.Equal("Ultra_perf", lib.GenerateVarName(new DOVar(null, null, "Ultra perf", null)));
            Assert.Equal("dovar_1x", lib.GenerateVarName(new DOVar(null, null, "1x", null)));
            // The cut to 24 characters keeps the first 23 and the last character: a…w plus z.
            Assert.Equal("abcdefghijklmnopqrstuvwz", lib.GenerateVarName(new DOVar("abcdefghijklmnopqrstuvwxyz")));
            handler.AddVar(new DOVar("abcdefghijklmnopqrstuvwy"));
            // The 25-character DOName cuts to "…vwy", which is already taken, so its last
            // character becomes the counter 1.
            Assert.Equal("abcdefghijklmnopqrstuvw1", lib.GenerateVarName(new DOVar(null, null, "abcdefghijklmnopqrstuvwxy", null)));
        }

        /// <summary>
        /// Update returns true and copies the number even though the target is CULINK and the
        /// source is NX.
        /// </summary>
        [Fact]
        public void Update_CopiesTheSourcesNumberWhateverItsType()
        {
            var source = Var("src", DOTYPE.NX, 5, "Quelle");
            var target = Var("dst", DOTYPE.CULINK, null, null);
            Assert.True(target.Update(source));
            Assert.True(target.PropsEquals(source));
            Assert.Equal((ushort?)5, target.DONr);
        }

        [Fact]
        public void DONrComparer_SortsVariablesWithoutNumberFirst()
        {
            var list = new DOVarList { Var("a1", DOTYPE.NCU, 7, null), Var("b1", DOTYPE.CULINK, null, null), Var("c1", DOTYPE.NCU, 3, null) };
            list.Sort(new DOVarList.DONrComparer());
            // b1 has no number and comes first, then 3 before 7.
            Assert.Equal(new[] { "b1", "c1", "a1" }, list.Select(v => v.Name));
        }

        /// <summary>
        /// The type name NCU becomes "2". A numeric value stays as it is, and so does an unknown
        /// name.
        /// </summary>
        [Fact]
        public void ConvertDOType_ReplacesNamesOnly()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<dovars><dovar type=\"NCU\"/><dovar type=\"3\"/><dovar type=\"BOGUS\"/></dovars>");
            DOVar.ConvertDOType(doc);
            var types = doc.GetElementsByTagName("dovar").Cast<XmlElement>().Select(e => e.GetAttribute("type"));
            Assert.Equal(new[] { "2", "3", "BOGUS" }, types);
        }

        /// <summary>
        /// The first question is answered with Cancel, so nothing is imported. On the second import
        /// the queue is empty, so the fallback answer lets the conversion go on. That gives two
        /// messages in total, and the type name "CU" ends up as DOTYPE.CU.
        /// </summary>
        [Fact]
        public void ImportUVD_OlderFileAsksBeforeConverting()
        {
            var msg = TestMsg.Install();
            string path = TestMsg.TempFile(".uvd", "<dovars version=\"4.6.0.0\"><dovar var=\"a1\" type=\"CU\" nr=\"1\"/></dovars>");
            var handler = new DOVarHandler(UzEntryFactory.Instance);
            msg.Answers.Enqueue(DialogResult.Cancel);
            Assert.False(handler.ImportUVD(path));
            Assert.Empty(handler.VarLib.Vars);
            Assert.True(handler.ImportUVD(path));
            Assert.Equal(2, msg.Shown.Count);
            Assert.Equal(DOTYPE.CU, Assert.Single(handler.VarLib.Vars).DOType);
        }

        [Fact]
        public void ImportUVD_FileWithoutVariablesIsReported()
        {
            var msg = TestMsg.Install();
            string path = TestMsg.TempFile(".uvd", Head + "</dovars>");
            Assert.False(new DOVarHandler(UzEntryFactory.Instance).ImportUVD(path));
            // The single message must name the file path.
            Assert.Contains(path, Assert.Single(msg.Shown));
        }

        /// <summary>
        /// The rows are: a dovar without a name, names a1 and A1 that differ only in case, and a
        /// .uvdx archive without a variable list. Each import must fail, keep the existing variable
        /// and show one message.
        /// </summary>
        [Theory]
        [InlineData(".uvd", "<dovar type=\"1\" nr=\"1\"/>")]
        [InlineData(".uvd", "<dovar var=\"a1\" type=\"1\" nr=\"1\"/><dovar var=\"A1\" type=\"2\" nr=\"2\"/>")]
        [InlineData(".uvdx", "<dovarlib/>")]
        public void ImportLink_RefusesMissingOrRepeatedNamesOrNoList_KeepsTheVariables(string ext, string vars)
        {
            var msg = TestMsg.Install();
            // For .uvdx no content is passed, so no file is written here. The archive is packed at
            // that path from a folder holding uvdx.xml.
            string path = TestMsg.TempFile(ext, ext == ".uvd" ? Head + vars + "</dovars>" : null);
            if (ext == ".uvdx")
            {
                string dir = Directory.CreateDirectory(path + ".d").FullName;
                File.WriteAllText(Path.Combine(dir, "uvdx.xml"), vars);
                Arc.LorvaraArc.PackUZ(path, dir);
            }
            var handler = new DOVarHandler(UzEntryFactory.Instance);
            handler.AddVar(new DOVar("keep") { DOType = DOTYPE.CU });
            Assert.False(handler.VarLib.ImportFile(path, true));
            Assert.Equal("keep", Assert.Single(handler.VarLib.Vars).Name);
            Assert.Single(msg.Shown);
        }

        [Theory]
        [InlineData(".uvd")]
        [InlineData(".uvdx")]
        public void Export_ThenImport_GivesSameVariables(string ext)
        {
            var msg = TestMsg.Install();
            var handler = new DOVarHandler(UzEntryFactory.Instance);
            handler.AddVar(Var("first", DOTYPE.NX, 1, "Erster"));
            handler.AddVar(Var("link", DOTYPE.CULINK, 12, "Zweiter"));
            handler.AddVar(Var("third", DOTYPE.CULINK, null, "Dritter"));
            // The third variable is added without a number and given 5 only afterwards. This shows
            // that .uvdx keeps a CULINK number and .uvd drops it.
            handler.VarLib.Vars[2].DONr = 5;
            handler.VarLib.Comment = "Kommentar";
            handler.VarLib.UserVersion = "1.2";
            string path = TestMsg.TempFile(ext);
            Assert.True(handler.ExportUVD(path));

            var copy = new DOVarHandler(UzEntryFactory.Instance);
            Assert.True(copy.ImportUVD(path));
            // The exported file has the current version, so the import raises no message.
            Assert.Empty(msg.Shown);
            var vars = copy.VarLib.Vars;
            Assert.Equal(new[] { "first", "link", "third" }, vars.Select(v => v.Name));
            Assert.Equal(new[] { DOTYPE.NX, DOTYPE.CULINK, DOTYPE.CULINK }, vars.Select(v => v.DOType).ToArray());
            Assert.Equal("Zweiter", vars[1].DOName);
            Assert.Equal((ushort?)1, vars[0].DONr);
            if (ext == ".uvdx")
            {
                Assert.Equal((ushort?)5, vars[2].DONr);
                Assert.Equal("Kommentar", copy.VarLib.Comment);
                Assert.Equal("1.2", copy.VarLib.UserVersion);
                // .uvdx also stores the library data: comment, user version, the current user name
                // and a time stamp.
                Assert.Equal(System.Environment.UserName, copy.VarLib.Who);
                Assert.False(string.IsNullOrEmpty(copy.VarLib.When));
            }
            else
            {
                Assert.Null(vars[2].DONr);
            }
        }
    }
}
