// Stand-in for the maker's library UpControlLib, which cannot be had: the small dialogs the editor opens.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using UpControlLib.Helper_Classes;

namespace UpControlLib
{
    internal static class DialogLayout
    {
        // Lays out the form as a table of label/control rows above OK and "Abbrechen". The OK button
        // does not close the form by itself: its Click handler sets DialogResult.
        public static Button Build(Form form, string title, params (string label, Control control)[] rows)
        {
            form.Text = title;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = form.MinimizeBox = false;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterParent;

            TableLayoutPanel table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Location = new Point(8, 8) };
            foreach ((string label, Control control) in rows)
            {
                control.Width = 360;
                control.Margin = new Padding(3, 3, 3, 6);
                table.Controls.Add(new Label { Text = label, AutoSize = true, Margin = new Padding(3, 6, 3, 3) });
                table.Controls.Add(control);
            }
            Size size = table.Size = table.GetPreferredSize(Size.Empty);

            Button ok = new Button { Text = "OK" };
            Button cancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel };
            cancel.Location = new Point(size.Width + 8 - cancel.Width, size.Height + 16);
            ok.Location = new Point(cancel.Left - 6 - ok.Width, cancel.Top);
            form.Controls.AddRange(new Control[] { table, ok, cancel });
            form.ClientSize = new Size(size.Width + 16, cancel.Bottom + 8);
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            return ok;
        }

        public static TextBox TextBox(string text, bool readOnly, bool multiline = false)
        {
            return new TextBox { Text = text, ReadOnly = readOnly, Multiline = multiline, Height = multiline ? 60 : 20, ScrollBars = multiline ? ScrollBars.Vertical : ScrollBars.None };
        }
    }

    public class FormRevisionInfo : Form
    {
        public FormRevisionInfo(ILorvaraRevisionInfo info, bool editable)
        {
            TextBox comment = DialogLayout.TextBox(info.Comment, !editable, true);
            TextBox version = DialogLayout.TextBox(info.UserVersion, !editable);
            comment.AcceptsReturn = true;
            Button ok = DialogLayout.Build(this, "Eigenschaften",
                ("Geändert von:", DialogLayout.TextBox(info.Who, true)),
                ("Geändert am:", DialogLayout.TextBox(info.When, true)),
                ("Quelldatei:", DialogLayout.TextBox(info.SourcePath, true)),
                ("Kommentar:", comment),
                ("Version:", version));
            ok.Click += (s, e) =>
            {
                if (editable)
                {
                    info.Comment = comment.Text;
                    info.UserVersion = version.Text;
                }
                DialogResult = DialogResult.OK;
            };
        }
    }

    public class FormPathEdit : Form
    {
        private const string Filter = "DO-Variablen (*.uvd;*.uvdx)|*.uvd;*.uvdx";

        public FormPathEdit(ILorvaraPathReferenceObject obj, Msg msg)
        {
            string oldPath = obj.FullName;
            Panel pathPanel = new Panel { Height = 23 };
            TextBox path = new TextBox { Text = oldPath, Dock = DockStyle.Fill };
            Button browse = new Button { Text = "...", Dock = DockStyle.Right, Width = 30 };
            pathPanel.Controls.Add(path);
            pathPanel.Controls.Add(browse);
            browse.Click += (s, e) =>
            {
                using (OpenFileDialog ofd = new OpenFileDialog { Filter = Filter })
                {
                    try
                    {
                        ofd.InitialDirectory = Path.GetDirectoryName(path.Text);
                        ofd.FileName = Path.GetFileName(path.Text);
                    }
                    catch (ArgumentException)
                    {
                        // Not a valid path: open the dialog without a start.
                    }
                    if (ofd.ShowDialog(this) == DialogResult.OK) path.Text = ofd.FileName;
                }
            };

            Button ok = DialogLayout.Build(this, "Verknüpfung bearbeiten", ("Datei:", pathPanel));
            ok.Click += (s, e) =>
            {
                string newPath = path.Text.Trim();
                if (newPath.Length == 0 || string.Equals(newPath, oldPath, StringComparison.Ordinal))
                {
                    DialogResult = DialogResult.Cancel;
                    return;
                }
                if (!File.Exists(newPath) && msg != null
                    && msg.OkCancelHandler(string.Format("Die Datei \"{0}\" existiert nicht. Trotzdem übernehmen?", newPath)) != DialogResult.OK)
                    return;
                try
                {
                    DialogResult = obj.ReplacePath(oldPath, newPath) ? DialogResult.OK : DialogResult.Cancel;
                }
                catch (Exception ex)
                {
                    msg?.ExceptionExHandler("Der Pfad konnte nicht geändert werden.", ex);
                }
            };
        }
    }

    public class FormOption : Form
    {
        private static readonly string[] Languages = { "de-DE", "en-US" };

        public FormOption()
        {
            ComboBox language = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            language.Items.AddRange(Languages);
            string current = UpRegistry.GetUserKey("Language");
            language.SelectedItem = Array.IndexOf(Languages, current) >= 0 ? current : Languages[0];
            Label note = new Label { Text = "Die Änderung wird beim nächsten Programmstart wirksam.", AutoSize = true };
            Button ok = DialogLayout.Build(this, "Optionen", ("Sprache:", language), ("", note));
            ok.Click += (s, e) =>
            {
                UpRegistry.SetUserKey("Language", (string)language.SelectedItem);
                DialogResult = DialogResult.OK;
            };
        }
    }

    public static class SciPathOperator
    {
        /// <summary>Asks for a search and a replace text and replaces it in the paths that contain it.</summary>
        public static bool InteractiveReplace(List<ILorvaraPathReferenceObject> list, IImageProvider imageProvider, Msg msg)
        {
            if (list == null || list.Count == 0) return false;
            string folder = list[0].FullName == null ? "" : Path.GetDirectoryName(list[0].FullName) ?? "";
            string searchText, replaceText;
            using (Form form = new Form())
            {
                TextBox search = DialogLayout.TextBox(folder, false);
                TextBox replace = DialogLayout.TextBox(folder, false);
                Button ok = DialogLayout.Build(form, "Verknüpfung anpassen", ("Suchen nach:", search), ("Ersetzen durch:", replace));
                ok.Click += (s, e) =>
                {
                    if (search.Text.Length > 0) form.DialogResult = DialogResult.OK;
                };
                if (form.ShowDialog() != DialogResult.OK) return false;
                searchText = search.Text;
                replaceText = replace.Text;
            }
            if (searchText == replaceText) return false;

            bool replaced = false;
            foreach (ILorvaraPathReferenceObject obj in list)
            {
                if (!obj.ReadOnly && obj.FullName != null && obj.FullName.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0)
                    replaced |= obj.ReplacePath(searchText, replaceText);
            }
            if (!replaced) msg?.InformationHandler(string.Format("Kein Pfad enthält \"{0}\".", searchText));
            return replaced;
        }
    }
}
