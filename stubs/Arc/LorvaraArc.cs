// Stand-in for the maker's library Arc, which cannot be had: UZ archives, written as zip files.
using System;
using System.IO;
using System.IO.Compression;

namespace Arc
{
    public static class LorvaraArc
    {
        /// <summary>Writes every file under sourceDir into the archive, replacing it; 0 on success.</summary>
        public static int PackUZ(string archivePath, string sourceDir)
        {
            try
            {
                string root = Path.GetFullPath(sourceDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                string[] files = Directory.GetFiles(root, "*", SearchOption.AllDirectories);
                using (FileStream stream = new FileStream(archivePath, FileMode.Create, FileAccess.Write, FileShare.None))
                using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create))
                {
                    foreach (string file in files)
                    {
                        string name = file.Substring(root.Length + 1).Replace(Path.DirectorySeparatorChar, '/');
                        zip.CreateEntryFromFile(file, name);
                    }
                }
                return 0;
            }
            catch (Exception)
            {
                return 1;
            }
        }

        /// <summary>
        /// Extracts the archive into targetDir (made if missing, files replaced); 0 on success. The archive
        /// is opened so that a lock held on it by a writer (UzEntryContentHandler.Lock) does not stop reading.
        /// </summary>
        public static int UnpackUZ(string archivePath, string targetDir)
        {
            try
            {
                string root = Path.GetFullPath(targetDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                using (FileStream stream = new FileStream(archivePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Read))
                {
                    Directory.CreateDirectory(root);
                    foreach (ZipArchiveEntry entry in zip.Entries)
                    {
                        string target = Path.GetFullPath(Path.Combine(root, entry.FullName));
                        if (!target.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                        {
                            return 2;
                        }
                        if (entry.Name.Length == 0)
                        {
                            Directory.CreateDirectory(target);
                            continue;
                        }
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        entry.ExtractToFile(target, true);
                    }
                }
                return 0;
            }
            catch (Exception)
            {
                return 1;
            }
        }
    }
}
