// Stand-in for the maker's library UpControlLib, which cannot be had: command line, registry, recent files, enum names, help.
// HelpWindow here is a plain stand-in for the help viewer (a host program): it only names the page that would open.
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace UpControlLib.Helper_Classes
{
    public class CommandLineArgs
    {
        public CommandLineArgs(string[] args)
        {
            Values = args == null ? new string[0] : (string[])args.Clone();
        }

        /// <summary>As Environment.GetCommandLineArgs gives them: index 0 is the program.</summary>
        public string[] Values { get; }
    }

    public static class UpRegistry
    {
        public static string KeyPath { get; } = "Software\\UPTX\\";

        /// <summary>The value under HKEY_CURRENT_USER\KeyPath, or null when absent.</summary>
        public static string GetUserKey(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath))
            {
                return key?.GetValue(name) as string;
            }
        }

        public static void SetUserKey(string name, string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath))
            {
                key.SetValue(name, value ?? "");
            }
        }
    }

    /// <summary>The list of recently used files, newest first, kept in a settings collection.</summary>
    public static class UMru
    {
        public const int MaxEntries = 10;
        private const int MaxShortLength = 50;

        public static void MruAdd(ApplicationSettingsBase settings, StringCollection coll, string file)
        {
            remove(coll, file);
            coll.Insert(0, file);
            while (coll.Count > MaxEntries)
            {
                coll.RemoveAt(coll.Count - 1);
            }
            settings.Save();
        }

        public static void MruRemove(ApplicationSettingsBase settings, StringCollection coll, string file)
        {
            remove(coll, file);
            settings.Save();
        }

        /// <summary>
        /// Replaces the items with one menu item a file (Tag = full path, tool tip = full path).
        /// shortNames: paths longer than 50 characters are shown as root, "..." and file name.
        /// numbered: each text starts with its mnemonic number ("&amp;1 ", ..., "1&amp;0 ").
        /// The settings are not changed here.
        /// </summary>
        public static void MruGet(ToolStripItemCollection items, ApplicationSettingsBase settings, StringCollection coll,
            EventHandler click, bool shortNames, bool numbered)
        {
            items.Clear();
            for (int i = 0; i < coll.Count; i++)
            {
                string file = coll[i];
                string text = (shortNames ? shorten(file) : file).Replace("&", "&&");
                if (numbered)
                {
                    string nr = (i + 1).ToString();
                    text = nr.Substring(0, nr.Length - 1) + "&" + nr.Substring(nr.Length - 1) + " " + text;
                }
                ToolStripMenuItem item = new ToolStripMenuItem(text) { Tag = file, ToolTipText = file };
                item.Click += click;
                items.Add(item);
            }
        }

        private static void remove(StringCollection coll, string file)
        {
            for (int i = coll.Count - 1; i >= 0; i--)
            {
                if (string.Equals(coll[i], file, StringComparison.OrdinalIgnoreCase))
                {
                    coll.RemoveAt(i);
                }
            }
        }

        private static string shorten(string path)
        {
            if (path.Length <= MaxShortLength || !Path.IsPathRooted(path))
            {
                return path;
            }
            return Path.GetPathRoot(path) + "..." + Path.DirectorySeparatorChar + Path.GetFileName(path);
        }
    }

    public class UPLocalizedEnumConverter
    {
        /// <summary>The member of T with that name (case ignored); throws ArgumentException when there is none.</summary>
        public static T ConvertFromString<T>(string text) where T : struct, Enum
        {
            string wanted = text?.Trim();
            foreach (string name in Enum.GetNames(typeof(T)))
            {
                if (string.Equals(name, wanted, StringComparison.OrdinalIgnoreCase))
                {
                    return (T)Enum.Parse(typeof(T), name);
                }
            }
            throw new ArgumentException(string.Format("'{0}' is no {1}.", text, typeof(T).Name), nameof(text));
        }
    }

    public static class HelpWindow
    {
        public static void ShowHelp(string page, string topic, IWin32Window owner)
        {
            string text = string.Format("Die Hilfe würde hier geöffnet:\nSeite: {0}\nThema: {1}", page, topic);
            MessageBox.Show(owner, text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
