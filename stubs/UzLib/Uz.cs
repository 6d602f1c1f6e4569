// Stand-in for the maker's library UzLib, which cannot be had: file entries and the loading of a file's content.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Threading;
using UpControlLib;

namespace UzLib.Uz
{
    /// <summary>
    /// A file with the size and last write time seen when the entry was made; size 0 and
    /// DateTime.MinValue mark a missing file. RelPath is the path by which the file is referred to,
    /// relative to the referring project; an entry that has one is a reference (IsRef).
    /// </summary>
    [Serializable]
    public class FileEntry
    {
        public FileEntry(string fullName)
        {
            SetPath(fullName);
        }

        public string FullName { get; private set; }
        public string RelPath { get; private set; }
        public long USize { get; set; }
        public DateTime LWrite { get; set; }

        public bool IsRef
        {
            get { return !string.IsNullOrEmpty(RelPath); }
        }

        public void SetPath(string fullName, string relPath = null)
        {
            FullName = fullName;
            RelPath = relPath;
        }

        public override string ToString()
        {
            return FullName;
        }
    }

    [Serializable]
    public class DirEntry
    {
        public List<FileEntry> FileEntries { get; } = new List<FileEntry>();
    }

    [Serializable]
    public class EntryFactory
    {
        /// <summary>A FileEntry with the file's current size and last write time (0 and DateTime.MinValue if absent).</summary>
        public virtual object CreateFileEntry(string path)
        {
            FileEntry entry = new FileEntry(path);
            FileInfo info = new FileInfo(path);
            if (info.Exists)
            {
                entry.USize = info.Length;
                entry.LWrite = info.LastWriteTime;
            }
            else
            {
                entry.USize = 0;
                entry.LWrite = DateTime.MinValue;
            }
            return entry;
        }
    }

    [Serializable]
    public class UzEntryFactory : EntryFactory
    {
        public static UzEntryFactory Instance { get; } = new UzEntryFactory();
    }

    /// <summary>
    /// Checks a file's content on a worker thread and reports through events (raised on that thread);
    /// the event handlers do the actual reading. Also keeps a file open against other writers.
    /// </summary>
    public class UzEntryContentHandler
    {
        private static readonly byte[] ZipSignature = { 0x50, 0x4B, 0x03, 0x04 };

        private readonly Msg _msg;
        private readonly Func<Stream, bool> _validate;
        private readonly object _loadSync = new object();
        private readonly object _lockSync = new object();
        private FileStream _locked;

        public event EventHandler Load;
        public event EventHandler EndLoad;
        public event EventHandler Abort;

        public UzEntryContentHandler(Msg msg, Func<Stream, bool> validate)
        {
            _msg = msg;
            _validate = validate;
        }

        /// <summary>
        /// Raises Load, then EndLoad when the file can be read and is accepted, otherwise Abort.
        /// Loads run one after another.
        /// </summary>
        public void BeginLoad(FileEntry entry)
        {
            Thread thread = new Thread(() => load(entry)) { IsBackground = true, Name = "UzEntryContentHandler" };
            thread.Start();
        }

        /// <summary>Keeps the file open for reading and writing, others may only read; false when it cannot.</summary>
        public bool Lock(FileEntry entry)
        {
            lock (_lockSync)
            {
                Unlock();
                if (entry == null)
                {
                    return false;
                }
                try
                {
                    _locked = File.Open(entry.FullName, FileMode.Open, FileAccess.ReadWrite, FileShare.Read);
                    return true;
                }
                catch (IOException)
                {
                    return false;
                }
                catch (UnauthorizedAccessException)
                {
                    return false;
                }
            }
        }

        public void Unlock()
        {
            lock (_lockSync)
            {
                if (_locked != null)
                {
                    _locked.Dispose();
                    _locked = null;
                }
            }
        }

        private void load(FileEntry entry)
        {
            lock (_loadSync)
            {
                // An exception escaping a worker thread would end the program, so report it instead.
                try
                {
                    Load?.Invoke(this, EventArgs.Empty);
                    if (readAndValidate(entry))
                    {
                        EndLoad?.Invoke(this, EventArgs.Empty);
                    }
                    else
                    {
                        Abort?.Invoke(this, EventArgs.Empty);
                    }
                }
                catch (Exception ex)
                {
                    _msg?.ExceptionExHandler(ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Runs validate on the file, or, for a UZ (zip) archive, on each file inside it. A file that
        /// is missing, held by another writer or a broken archive is refused without a message.
        /// </summary>
        private bool readAndValidate(FileEntry entry)
        {
            try
            {
                using (FileStream stream = File.Open(entry.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    if (!isZip(stream))
                    {
                        return _validate == null || _validate(stream);
                    }
                    using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Read))
                    {
                        foreach (ZipArchiveEntry zipEntry in zip.Entries)
                        {
                            if (zipEntry.Name.Length == 0 || _validate == null)
                            {
                                continue;
                            }
                            using (Stream content = zipEntry.Open())
                            using (MemoryStream copy = new MemoryStream())
                            {
                                content.CopyTo(copy);
                                copy.Position = 0;
                                if (!_validate(copy))
                                {
                                    return false;
                                }
                            }
                        }
                    }
                    return true;
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is InvalidDataException)
            {
                return false;
            }
            catch (Exception ex)
            {
                _msg?.ExceptionExHandler(ex.Message, ex);
                return false;
            }
        }

        private static bool isZip(Stream stream)
        {
            byte[] head = new byte[ZipSignature.Length];
            int read = stream.Read(head, 0, head.Length);
            stream.Seek(0, SeekOrigin.Begin);
            if (read < head.Length)
            {
                return false;
            }
            for (int i = 0; i < head.Length; i++)
            {
                if (head[i] != ZipSignature[i])
                {
                    return false;
                }
            }
            return true;
        }
    }
}
